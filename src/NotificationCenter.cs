using UnityEngine;
using System.Collections.Generic;

public delegate void OnNotificationDelegate(Notification note);

public enum NotificationTypes {
	oncharacterselected,
	oncharactersetted,
	oncoinpicked,
	oncountdownstarted,
	onhighscorereached,
	onincreasescore,
	oninputdone,
	onloselevel,
	onpauselevel,
	onplayercantmove,
	onplayerdie,
	onresetgameplay,
	onscoreloaded,
	onstartlevel,
	onviewchanged
}

/// <summary>
/// Passes each posted note to the listeners of its type. A listener is removed by an equal delegate
/// (same method and target), and listeners may add or remove listeners while a note is posted.
/// </summary>
public class NotificationCenter {

	public static readonly NotificationCenter defaultCenter = new NotificationCenter();

	private Dictionary<NotificationTypes, List<OnNotificationDelegate>> listeners = new Dictionary<NotificationTypes, List<OnNotificationDelegate>>();

	public void addListener(OnNotificationDelegate newListener, NotificationTypes type){
		List<OnNotificationDelegate> list;
		if(!listeners.TryGetValue(type, out list)){
			list = new List<OnNotificationDelegate>();
			listeners[type] = list;
		}
		list.Add(newListener);
	}

	public void removeListener(OnNotificationDelegate listener, NotificationTypes type){
		List<OnNotificationDelegate> list;
		if(listeners.TryGetValue(type, out list))
			list.Remove(listener);
	}

	public void postNotification(Notification note){
		List<OnNotificationDelegate> list;
		if(!listeners.TryGetValue(note.type, out list))
			return;
		foreach(OnNotificationDelegate listener in list.ToArray())
			listener(note);
	}
}
