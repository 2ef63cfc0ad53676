// The scene list: for each scene, the scripts that it holds (in place of Unity's scene files).
using System;
using System.Collections.Generic;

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
	}
}
