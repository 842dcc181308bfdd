/*
 * Escape in the shop returns to the previously active view.
 */
using UnityEngine;

[RequireComponent(typeof(ShopView))]
public class ShopInputController : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonsController.SActivateLastView();
        }
    }
}
