using UnityEngine;

/// <summary>
/// A ring that counts only when it is the next ring in order, unless destruction mode accepts any
/// order.
/// </summary>
public class PickUp : MonoBehaviour
{
    LevelManager _LevelManager;

    void Start()
    {
        // Ring "0" tags itself as a pickup at start so the first ring is live before any NextRing
        // call.
        if (gameObject.name == "0")
        {
            gameObject.tag = "PickUp";
        }
        _LevelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();//For Updating Information....
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.transform.root.tag != "Car")
            return;

        // The ring's object name must be its index as a string, e.g. ring "2" counts only once two
        // rings have been collected.
        if (_LevelManager.collectedRings.ToString() == gameObject.name || _LevelManager.destructionMode_)//To check if player passed from congrect ring or not.
        {
            // The first ring plays no ring sound.
            if (gameObject.name != "0")
            {
                AudioClip click = Resources.Load("RingSound") as AudioClip;
                AudioSource.PlayClipAtPoint(click, Camera.main.transform.position);
            }
            // The count is raised before IsTaskComplete and NextRing so both see the new total.
            _LevelManager.collectedRings++;//Incremeting the Ring count by 1.
            _LevelManager.IsTaskComplete();//To check if level is complete.
            _LevelManager.NextRing();//make the current ring inactive and next ring tag will be set to pickup

            // Hides the whole root object, not only the trigger, so the ring cannot be collected
            // twice.
            transform.root.gameObject.SetActive(false);
        }
    }
}
