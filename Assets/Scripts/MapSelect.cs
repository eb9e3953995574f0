/*
 * Builds a map carousel: each prefab in Maps is instantiated as a hidden child of the MapList
 * object, and the entry at index is shown together with the UnlockedOrNot object at the same
 * position. Next and Previous move both in step with wraparound, and LoadMap opens the scene named
 * after the shown map.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapSelect : MonoBehaviour {

		/// <summary>
		/// Indexed in parallel with MapList, so it needs at least as many entries as Maps.
		/// </summary>
		public GameObject[] UnlockedOrNot;
		public GameObject[] Maps;
		public List<GameObject> MapList;
		public int index;
		public float Map3Price;
		public Text Map3Text;
		
		void Start () {

		foreach (GameObject map in Maps) {
			
			GameObject Map = Instantiate (map) as GameObject;
			// Copying the prefab name drops the "(Clone)" suffix, which LoadMap relies on to match
			// a scene name.
			Map.name = map.name;
			Map.transform.SetParent (GameObject.Find ("MapList").transform);
			
			MapList.Add (Map);	
			Map.SetActive(false);

			MapList[index].SetActive(true);
			UnlockedOrNot[index].SetActive(true);

		}
		}

		public void Next (){
		
		UnlockedOrNot [index].SetActive (false);
		MapList[index].SetActive(false);
		 
		// With three maps, index 2 wraps to 0.
		if (index == MapList.Count - 1) {
			
		index = 0;
		
		
		} else {

		index++;

		}

		MapList[index].SetActive(true);
		UnlockedOrNot [index].SetActive (true);
		
	}
		
		public void Previous (){
		
		UnlockedOrNot [index].SetActive (false);
		MapList[index].SetActive(false);
		 
		if (index == 0) {
			
		index = MapList.Count - 1;
		
		} else {
			
		index--;
			
		}

		MapList[index].SetActive(true);
		UnlockedOrNot [index].SetActive (true);
		
	
	}

		public void LoadMap () {

		Application.LoadLevel (MapList[index].name);

	}
		/// <summary>
		/// Map2 and Map3 load fixed scenes directly, independent of the carousel index.
		/// </summary>
		public void Map2 (){
		
		Application.LoadLevel ("Map2");

	}

		public void Map3 (){
		
		Application.LoadLevel ("Map3");
		
		}
}
