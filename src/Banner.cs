/*
 * Abstract base for menu banners: each hides itself on Awake, and subclasses decide when it is
 * available and what a tap does.
 */
using UnityEngine;

public abstract class Banner : MonoBehaviour
{
    public enum Type
    {
        incentVideo,
        freegift,
        totalTypes
    }

    public Type bannerType;

    public abstract bool CheckIfIsAvailable();
    public abstract void BannerAction();

    protected virtual void Awake()
    {
        gameObject.SetActive(false);
    }
}
