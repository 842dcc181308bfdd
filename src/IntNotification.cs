/*
 * Notification carrying a single int value, set by its constructor.
 */
using UnityEngine;

public class IntNotification : Notification{
	public int varInt;

	public IntNotification(NotificationTypes type,int varInt):base(type){
		this.varInt = varInt;
	}
}
