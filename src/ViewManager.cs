using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ButtonsController))]
public class ViewManager : MonoBehaviour
{

	//Todos los status de vistas diferenetes usados en el juego
	public enum ViewNames { mainmenu, gameplay, shop, score, rateus, dropdown, crosspromo, surprisebox, scorebanner, surprisebox_viewbanner, shop_viewbanner, total }

	[Tooltip("La primera view que se activará")]
	public ViewNames firstView;
	[Tooltip("GameObjet que contiene todas las views")]
	public GameObject rootFolder;

	//Lista de cache de las diferentes views
	[HideInInspector]
	public List<View> gameViews;
	//Ultima vista
	private static View lastView;
	//Vista actualmente activa
	private static View currentView;

	IntNotification OnViewChanged;
	
	/// <summary>
	/// Created once and reused for every view change, with only varInt changing between posts.
	/// </summary>
	private void Awake()
	{
		OnViewChanged = new IntNotification(NotificationTypes.onviewchanged, 0);
	}
	
	//// Use this for initialization
	private void Start () {
		//Al inicio de la app se configuran las vistas
		ConfigureViews();
		//Y se activa la primera vista
		ActivateView(firstView);
	}

	//Configura las vistas en diferentes listas dependiendo de si estan en el en UI del juego o  no
	void ConfigureViews()
	{
		// Only direct children of rootFolder that have a View marked inGame are tracked. Each
		// one's ID equals its index in gameViews, and each starts hidden.
		foreach (Transform child in rootFolder.transform)
		{
			var viewComponent = child.GetComponent<View>();
			if (viewComponent && viewComponent.inGame)
			{
				gameViews.Add(viewComponent);
			}
		}

		for (int i = 0; i < gameViews.Count; i++)
		{
			if (gameViews[i].inGame)
			{
				gameViews[i].ID = i;
				//Al principio de la app ninguna vista esta activa
				gameViews[i].Active = false;
			}

		}
	}

	//Logica de activacion de las diferentes vistas
	public void ActivateView(ViewNames name)
	{
		bool foundIt = false;
		int viewIndex = 0;

		// Forks are skipped on the very first activation, when there is no current view yet.
		if(currentView != null)
		{
			CheckIfNextViewNeedsFork(ref name);
		}

		//Se checkea si existe la vista solicitada
		for (int i = 0; i < gameViews.Count; i++)
		{
			//Si se encuentra, se guarda su indice
			if (gameViews[i].viewName == name)
			{
				foundIt = true;
				viewIndex = i;
			}
		}

		//Si no se enceuntra se activa la vista actual en juego
		if (!foundIt)
		{
			if (currentView == null)
			{
				return;
			}
			currentView.Active = true;
		}
		//En caso contrario se cambia la vista actual
		else
		{
			//Se reasigna la ultima vista como la actual
			lastView = currentView;
			currentView = gameViews[viewIndex];

			//Se activa la nueva vista
			gameViews[viewIndex].Active = true;
		}
		// Posting is what hides the other views. Each View compares this value with its own name
		// and its compatible list.
		OnViewChanged.varInt = (int)currentView.viewName;
		//Se publica la notificacion
		NotificationCenter.defaultCenter.postNotification(OnViewChanged);
	}

	void CheckIfNextViewNeedsFork(ref ViewNames newViewName)
	{
		CloseViewFork closeViewFork = currentView.GetComponent<CloseViewFork>();

		if (closeViewFork != null)
		{
			closeViewFork.EvaluateForkOptions(ref newViewName);
		}
	}
	//Cambia a la vista anterior
	public void ActivateLastView()
	{
		// This also passes through the fork check on the current view, so going back can be
		// redirected; with no view before, it stays.
		if (lastView != null)
		{
			ActivateView(lastView.viewName);
		}
	}
	//Para acceder estaticamente a la vista anterior
	public static View LastView
	{
		get { return lastView; }
	}
	//Para acceder estaticamente a la vista actual
	public static View CurrentView
	{
		get { return currentView; }
	}
	
}
