/*
 * Notification carrying a single bool value, set by its constructor.
 */
using UnityEngine;

public class BoolNotification : Notification{
	public bool varBool;

	public BoolNotification(NotificationTypes type,bool varBool):base(type){
		this.varBool = varBool;
	}
}
