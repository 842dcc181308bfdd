/*
 * Notification carrying a single float value, set by its constructor.
 */
using UnityEngine;

public class FloatNotification : Notification{
	public float varFloat;
	
	public FloatNotification(NotificationTypes type,float varFloat):base(type){
		this.varFloat = varFloat;
	}
}
