/*
 * Builds a character carousel: every prefab in the Resources folder Prefab is instantiated as a
 * hidden child of the CharacterList object, and the entry at index is shown with its name written
 * into the CharName text. Next and Previous hide the current entry, step index with wraparound and
 * show the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

	public class CharacterSelector : MonoBehaviour {

		public List<GameObject> characterList;
		public int index;
		
		void Start () {

		GameObject[] loadedPlayers = Resources.LoadAll<GameObject>("Prefab");

		foreach (GameObject player in loadedPlayers) {

			GameObject character = Instantiate (player) as GameObject;
			// Copies the prefab name so the label does not show the "(Clone)" suffix Instantiate
			// adds.
			character.name = player.name;
			character.transform.SetParent (GameObject.Find ("CharacterList").transform);

			characterList.Add (character);	
			character.SetActive(false);

			// Runs on every pass, so index must stay below the count added so far; with the
			// default 0 the first loaded character ends up visible.
			GameObject.Find("CharName").GetComponent<Text> ().text = characterList[index].name;
			characterList[index].SetActive(true);

		}
		}

		public void Next (){
		
		characterList[index].SetActive(false);
		 
		// With three characters, index 2 wraps to 0.
		if (index == characterList.Count - 1) {
			
		index = 0;
		
		
		} else {

		index++;

		}
		
		GameObject.Find("CharName").GetComponent<Text> ().text = characterList[index].name;
		characterList[index].SetActive(true);
	}
		
		public void Previous (){
		
		characterList[index].SetActive(false);
		 
		// Stepping back from 0 wraps to the last entry.
		if (index == 0) {
			
		index = characterList.Count - 1;
		
		} else {
			
		index--;
			
		}

		GameObject.Find("CharName").GetComponent<Text> ().text = characterList[index].name;
		characterList[index].SetActive(true);
	}
		
}
