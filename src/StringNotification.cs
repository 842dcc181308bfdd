/*
 * Notification carrying a single string value, set by its constructor.
 */
using UnityEngine;

public class StringNotification : Notification{
	public string varString;
	
	public StringNotification(NotificationTypes type,string varString):base(type){
		this.varString = varString;
		
	}
}
