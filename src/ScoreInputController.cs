/*
 * Returns to gameplay when a click on the score screen hits no collider within 10 units along the
 * main camera's ray through the cursor.
 */
using UnityEngine;

[RequireComponent(typeof(ScoreView))]
public class ScoreInputController : MonoBehaviour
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
