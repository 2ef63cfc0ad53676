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
		Host.wire = (name, made) => {
			if (name != "GameMain") return;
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
		};
	}
}
