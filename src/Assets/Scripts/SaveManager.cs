/*
 * Persists game progress as one serialized string in PlayerPrefs under the key "SAVE". SaveGame
 * copies GameManager's counters, day values and item ID lists (flattened to text) into a fresh
 * Save whose dictionaries are keyed by SaveKeys names, then stores Utils.Serialize output.
 * LoadGame deserializes that string, reads each value back with a default for missing keys and
 * then lets every locked menu item reapply its state. Start saves when no save exists and loads
 * otherwise, so a first run writes the current values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera{
	[System.Serializable]
public sealed class Save {
		public Dictionary<string,int> intDictionary = new Dictionary<string, int>();
		public Dictionary<string,float> floatDictionary = new Dictionary<string, float>();
		public Dictionary<string,string> stringDictionary = new Dictionary<string, string>();
		public Dictionary<string,bool> boolDictionary = new Dictionary<string, bool>();
	
	
		/// <summary>
		/// Each new slot starts with one placeholder entry per dictionary; these keys never match a
		/// SaveKeys name, so the getters never return them.
		/// </summary>
		public Save(){
			intDictionary.Add("intKey",0);
			floatDictionary.Add("floatKey",0f);
			stringDictionary.Add("stringKey","empty");
			boolDictionary.Add("boolKey",false);
		}
	
	}
	
	
	public class SaveManager : MonoBehaviour {
	
	
		private Save LocalSaveSlot;
		public static SaveManager Instance;
		public BubbleManager manager;
		string KEY_SAVE = "SAVE";
	
	
		/// <summary>
		/// Members become keys through ToString, e.g. KEY_HEARTS is stored as "KEY_HEARTS", so
		/// renaming a member leaves its saved value unreachable.
		/// </summary>
		public enum SaveKeys{
		
			KEY_HEARTS,
			KEY_UNLOCKED_ITEMS,
			KEY_STARS,
			KEY_IAP,
			KEY_DAY,
			KEY_LASTDAY,
			KEY_LASTRECV,
			KEY_BOUGHT_ITEMS,
		}
	
	
		void Awake () {
		
			Instance = this;
		
		}
	
	
		// Use this for initialization
		void Start () {
		
		
			if(!PlayerPrefs.HasKey(KEY_SAVE)){
			
				SaveGame();
			
			}else{
			
				LoadGame();
			
			}
		
		}
	
	
		public void SaveGame(){
		
		
			LocalSaveSlot = new Save();
		
			Set(LocalSaveSlot, SaveKeys.KEY_HEARTS, GameManager.Instance.HeartsCollected);
			// Item ID lists travel as text in the string dictionary and are read back with
			// ConvertStringToIntList.
			Set(LocalSaveSlot, SaveKeys.KEY_UNLOCKED_ITEMS, Utils.ConvertIntListToString(GameManager.Instance.UnlockedItemsID));
			Set(LocalSaveSlot, SaveKeys.KEY_STARS, GameManager.Instance.StarsColected);
			Set(LocalSaveSlot, SaveKeys.KEY_IAP, GameManager.Instance.IAPCollected);
			Set(LocalSaveSlot, SaveKeys.KEY_DAY, GameManager.Instance.CurrentDay);
			Set(LocalSaveSlot, SaveKeys.KEY_LASTDAY, GameManager.Instance.LastDay);
			Set(LocalSaveSlot, SaveKeys.KEY_LASTRECV, GameManager.Instance.LastRecivied);
			Set(LocalSaveSlot, SaveKeys.KEY_BOUGHT_ITEMS, Utils.ConvertIntListToString(GameManager.Instance.BoughtItemsID));

			string slot = Utils.Serialize(LocalSaveSlot);
		
			PlayerPrefs.SetString(KEY_SAVE, slot);
		
		}
	
	
	
	
		public void LoadGame(){
		
			Save load = Utils.Deserialize<Save>(PlayerPrefs.GetString(KEY_SAVE));
		
		
			GameManager.Instance.HeartsCollected = GetInt(load, SaveKeys.KEY_HEARTS, 0);
			GameManager.Instance.StarsColected = GetInt(load, SaveKeys.KEY_STARS, 0);
			GameManager.Instance.IAPCollected = GetInt(load, SaveKeys.KEY_IAP, 0);
			
			GameManager.Instance.CurrentDay =  GetInt(load, SaveKeys.KEY_DAY, 0);
			GameManager.Instance.LastDay = GetInt(load, SaveKeys.KEY_LASTDAY, 0);
			GameManager.Instance.LastRecivied = GetInt(load, SaveKeys.KEY_LASTRECV, 0);
			GameManager.Instance.UnlockedItemsID =Utils.ConvertStringToIntList(GetString(load, SaveKeys.KEY_UNLOCKED_ITEMS, string.Empty));
			GameManager.Instance.BoughtItemsID = Utils.ConvertStringToIntList(GetString(load, SaveKeys.KEY_BOUGHT_ITEMS, string.Empty));
			// Runs after the unlocked and bought ID lists are assigned, so each item sees the
			// loaded lists.
			foreach(MenuLockItem item in GameManager.Instance.lockedItems)
			{
				item.ApplySavedState();
			}
		}
	
	
		/// <summary>
		/// Once the key is gone, the next Start writes a fresh save from the current GameManager
		/// values.
		/// </summary>
		public void DeleteSave(){
		
		
			PlayerPrefs.DeleteKey(KEY_SAVE);
		
		}
	
	
		/// <summary>
		/// Chooses the dictionary by the value's runtime type and adds or overwrites the key; a
		/// boxed value of any other type, such as a long or double, is not stored.
		/// </summary>
		private void Set(Save slot, SaveKeys key, object val){
		
			if(val is string){
			
				if(!slot.stringDictionary.ContainsKey(key.ToString())){
					slot.stringDictionary.Add(key.ToString(),(string)val);
				}else{
					slot.stringDictionary[key.ToString()] = (string)val;
				}
			
			}else if(val is int){
			
				if(!slot.intDictionary.ContainsKey(key.ToString())){
					slot.intDictionary.Add(key.ToString(),(int)val);
				}else{
					slot.intDictionary[key.ToString()] = (int)val;
				}
			
			
			}else if(val is float){
			
				if(!slot.floatDictionary.ContainsKey(key.ToString())){
					slot.floatDictionary.Add(key.ToString(),(float)val);
				}else{
					slot.floatDictionary[key.ToString()] = (float)val;
				}
			
			}else if(val is bool){
			
				if(!slot.boolDictionary.ContainsKey(key.ToString())){
					slot.boolDictionary.Add(key.ToString(),(bool)val);
				}else{
					slot.boolDictionary[key.ToString()] = (bool)val;
				}
			}
		}
	
	
		private bool GetBool(Save slot, SaveKeys key, bool defaultVal){
		
			if(slot.boolDictionary.ContainsKey(key.ToString())){
			
				return slot.boolDictionary[key.ToString()];
			
			}else{
			
				return defaultVal;
			
			}
		}
	
	
		/// <summary>
		/// Returns the stored int, or defaultVal when the key is absent; the other getters follow
		/// the same rule for their types.
		/// </summary>
		private int GetInt(Save slot, SaveKeys key, int defaultVal){
		
			if(slot.intDictionary.ContainsKey(key.ToString())){
			
				return slot.intDictionary[key.ToString()];
			
			}else{
			
				return defaultVal;
			
			}
		}
	
	
		private float GetFloat(Save slot, SaveKeys key, float defaultVal){
		
			if(slot.floatDictionary.ContainsKey(key.ToString())){
			
				return slot.floatDictionary[key.ToString()];
			
			}else{
			
				return defaultVal;
			
			}
		}
	
	
		private string GetString(Save slot, SaveKeys key, string defaultVal){
		
			if(slot.stringDictionary.ContainsKey(key.ToString())){
			
				return slot.stringDictionary[key.ToString()];
			
			}else{
			
				return defaultVal;
			
			}
		}
	}
}
