/*
 * Base screen component that listens for view-change notifications and shows or hides itself. It
 * registers in Awake, so subclasses overriding Awake must call the base. A change naming this view
 * or one in compatibleViews activates it; any other change deactivates it. Setting Active toggles
 * the game object, which fires OnEnable or OnDisable.
 */
using UnityEngine;

public class View : MonoBehaviour {

	[Header("Propiedades de View")]
	public ViewManager.ViewNames viewName;
	//Si pertenece a la carpeta ingameUI o no
	public bool inGame;
	bool active;
	int id;

	[Space(20)]
	[Tooltip("Views con las que es compatible esta view. Si se activa una view que está en esta lista, esta view no se desactivará.")]
	public ViewManager.ViewNames[] compatibleViews;

	[Header("La vista que se cargara por defecto al cerrar esta")]
	public ViewManager.ViewNames nextDefaultView;
	protected virtual void Awake () {
		NotificationCenter.defaultCenter.addListener(OnViewChanged, NotificationTypes.onviewchanged);
	}
	
	protected virtual void Start () {
	}

	public void OnViewChanged(Notification note)
	{
		// Expects an IntNotification holding a ViewNames index; any other notification type leaves
		// noteInt null here.
		var noteInt = note as IntNotification;

		for (int i = 0; i < compatibleViews.Length; i++)
		{
			if(compatibleViews[i] == (ViewManager.ViewNames)noteInt.varInt)
			{
				Active = true;
				return;
			}
		}

		if(noteInt.varInt == (int)viewName)
		{
			Active = true;
		}
		else
		{
			Active = false;
		}
	}

	virtual public void OnDisable()
	{

	}

	virtual public void OnEnable()
	{

	}

	public bool Active
	{
		get
		{
			return active;
		}
		set
		{
			active = value;
			gameObject.SetActive(value);
		}
	}

	public int ID
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}
}
