/*
 * A particle marker that is attached to a stair step and moves with it. Once that step has risen
 * more than one unit above the camera's top edge, the marker detaches and goes back to the world
 * origin.
 */
using UnityEngine;

public class StairStepHighScore : MonoBehaviour
{
    public bool isSetted;
    public ParticleSystem particleSystemSS;

    private float maxYPosition;

    private void Awake()
    {
        particleSystemSS.enableEmission = true;
        particleSystemSS.Play();        
    }

    // Use this for initialization
    void Start ()
    {
        maxYPosition = GamePlayScreen.GetGameplayCamera().ViewportToWorldPoint(Vector3.one).y;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(isSetted)
        {
            if(transform.position.y > maxYPosition + 1f)
            {
                Reset();
            }
        }
	}

    public void Reset()
    {
        transform.parent = null;
        transform.position = Vector3.zero;

        isSetted = false;
    }

    public void PlaceOnStairStep(Transform stairStep)
    {
        // Parenting at local zero keeps the marker on the step while the stairs scroll.
        transform.SetParent(stairStep);
        transform.localPosition = Vector3.zero;

        isSetted = true;
    }
}
