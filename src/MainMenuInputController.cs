/*
 * Starts gameplay when a main-menu click hits no collider within 10 units along the main camera's
 * ray, so clicks on collider-backed elements don't start it.
 */
using UnityEngine;

[RequireComponent(typeof(MainMenuView))]
public class MainMenuInputController : MonoBehaviour
{
    Ray ray;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y));

            if (Physics.Raycast(ray.origin, ray.direction, 10) == false)
            {
                ButtonsController.SActiveView(ViewManager.ViewNames.gameplay);
            }
        }
    }
}
