/*
 * Base message: a NotificationTypes tag plus optional untyped userInfo; the typed subclasses add
 * one value field and leave userInfo null.
 */
using UnityEngine;

public class Notification  {
	public NotificationTypes type;

	//Informacion adicional que acompaña a la notificacion
	public object userInfo;

	public Notification(NotificationTypes type){
		this.type = type;
	}
	public Notification(NotificationTypes type,object userInfo){
		this.type=type;
		this.userInfo=userInfo;
	}

	public NotificationTypes Type{
		get{
			return this.type;
		}
		set{
			this.type = value;
		}
	}

}
