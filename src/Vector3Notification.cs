/*
 * Notification carrying a single Vector3 value, set by its constructor.
 */
using UnityEngine;

public class Vector3Notification : Notification{
	public Vector3 varVector3;
	
	public Vector3Notification(NotificationTypes type,Vector3 varVector3):base(type){
		this.varVector3 = varVector3;
	}
}
