using UnityEngine;

[RequireComponent(typeof(ViewManager))]
public class ButtonsController : MonoBehaviour
{
	/// <summary>
	/// Static so the static helpers work without a reference. It is set in Awake, so they need an
	/// instance awake first.
	/// </summary>
	private static ViewManager viewManager;

	private void Awake()
	{
		viewManager = GetComponent<ViewManager>();
	}

	//Activacion de vistas de manera individual, en vez de con enums
	public void ActivateView(ViewManager.ViewNames name)
	{
		viewManager.ActivateView(name);
	}
	public static void SActiveView(ViewManager.ViewNames name)
	{
		viewManager.ActivateView(name);
	}

	//ACtivacion de la ultima vista
	public void ActivateLastView()
	{
		viewManager.ActivateLastView();
	}
	public static void SActivateLastView()
	{
		viewManager.ActivateLastView();
	}
}
