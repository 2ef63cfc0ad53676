// The scene list: for each scene, the scripts that it holds (in place of Unity's scene files).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Fill(Dictionary<string, Type[]> scenes)
	{
		scenes["setup_manager"] = new[] { typeof(start), typeof(door_animation), typeof(timeout_check) };
		scenes["title"] = new[] { typeof(title), typeof(door_animation), typeof(timeout_check) };
		scenes["MenuSelect"] = new[] { typeof(menu), typeof(door_animation), typeof(timeout_check) };
		scenes["GameMain"] = new[] { typeof(puzzle_main), typeof(shop_set), typeof(door_animation), typeof(timeout_check) };
		scenes["speech_main"] = new[] { typeof(speech_main), typeof(door_animation) };
		scenes["backup_menu"] = new[] { typeof(backup_menu), typeof(door_animation) };
		scenes["battle"] = new[] { typeof(GameMain) };
		// each other script in a scene of its own, named after it
		foreach (var t in new[] { typeof(WWWLoader), typeof(InputManager), typeof(ObjectPool), typeof(lite_set), typeof(meta_lite_set),
			typeof(hain_check), typeof(item_pouch), typeof(SortingLayer), typeof(NewBehaviourScript), typeof(return_data), typeof(UnityAds) })
			scenes[t.Name] = new[] { t };
		Host.wire = Wire;
	}

	// where the scene files placed what the scripts only look up by name, and what they joined
	static void Wire(string scene, List<MonoBehaviour> made)
	{
		if (scene == "GameMain") {
			// shop_set sits on the shop that puzzle_main opens and closes (shop_select), its parts under it, closed at the start
			var stage = made.OfType<puzzle_main>().First();
			var shop = made.OfType<shop_set>().First();
			UnityEngine.Object.Destroy(stage.shop_select);
			UnityEngine.Object.Destroy(shop.shop_select);
			stage.shop_select = shop.shop_select = shop.gameObject;
			shop.name = "shop_select";
			foreach (var f in typeof(shop_set).GetFields())
				foreach (var v in f.GetValue(shop) as Array ?? new[] { f.GetValue(shop) }) {
					var part = v is Component ? ((Component)v).gameObject : v as GameObject;
					if (part != null && part != shop.gameObject) part.transform.SetParent(shop.transform, false);
				}
			shop.gameObject.SetActive(false);
		}
		if (scene != "backup_menu") return;
		// the stage buttons around the round map, each shown when backup_menu turns the map by its rota_stage, one pixel a unit
		var map = GameObject.Find("stage_map").transform;
		float[] rota_stage = { 0, 0, 0, 0, 10, 10, 25, 25, 46, 46, 68, 68, 82, 90, 98, 104, 110, 120, 129, 135, 150, 162, 165, 179, 185, 197, 204, 212, 222, 229, 243, 243, 262, 262, 282, 279, 295, 300, 306, 306, 306 };
		var unit = 1 / (4.736111f * Screen.width * 0.85f);
		for (int n = 1; n < 41; n++) {
			var a = (85.96301f - rota_stage[n]) * Mathf.Deg2Rad;
			var r = 0.42f;	// the stages shown at one turn, one inside the other
			for (int m = 1; m < n; m++) if (rota_stage[m] == rota_stage[n]) r -= 0.06f;
			var s = map.Find("stage_num_" + n);
			s.localPosition = new Vector3(r * (float)Math.Cos(a), r * (float)Math.Sin(a), 0);
			s.localScale = new Vector3(unit, unit, 1);
		}
		// the back button's collider, its size as backup_menu sets it; the scout's gear (its collider over the screen) hidden until the scout opens
		GameObject.Find("stage_backbutton").AddComponent<BoxCollider>().size = new Vector3(Screen.width / 1080f * 280f, Screen.width / 1080f * 280f, 1);
		GameObject.Find("scout_gear").SetActive(false);
	}
}
