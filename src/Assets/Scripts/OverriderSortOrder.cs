/*
 * Holds a sorting order and a named sorting layer choice, S_PICK by default, set in the inspector.
 */
using UnityEngine;

namespace Zalmera{
public class OverriderSortOrder : MonoBehaviour {

	public int sortingOrder;

	public enum sortNameType{
		
		
		S_PICK,
		Default,
		S_ACTIVE,
		S_DRAG,
		S_LIGHT,
		S_UI,
		S_OVERUI
		
		
	}
	
	public sortNameType sortingLayerName = sortNameType.S_PICK;
		
	
}
}
