using UnityEngine;
using System.Collections.Generic;

public static class GameObjectExtensions {

	/// <summary>
	/// Adds each TIn component of the object and of its children to the list, as TOut.
	/// </summary>
	public static void GetAllItems<TIn, TOut>(this GameObject go, List<TOut> list){
		foreach(TIn item in go.GetComponentsInChildren<TIn>())
			list.Add((TOut)(object)item);
	}
}
