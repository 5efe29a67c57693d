/*
 * A spinning pickup. The first time a collider whose root is tagged Car enters it, it adds
 * rewardCash to the Gems balance and sets the key IsGiftCollected plus the parent's name to 1. It
 * then destroys itself and refreshes the HUD gem label through CanvasManager_.instance.
 */
using UnityEngine;

public class RandomboxCollect : MonoBehaviour
{
    bool isTriggered;
    public int rewardCash;
    public float smooth;

    private void Update()
    {
        transform.Rotate(0,0, smooth * Time.deltaTime); 
    }
    private void OnTriggerEnter(Collider car)
    {
        if(car.gameObject.transform.root.CompareTag("Car") && isTriggered == false)
        {
            // The flag stops another collider of the same car from counting again before Destroy
            // takes effect at the end of the frame.
            isTriggered = true;
            PlayerPrefs.SetInt("Gems", PlayerPrefs.GetInt("Gems") + rewardCash);
            PlayerPrefs.SetInt("IsGiftCollected" + gameObject.transform.parent.name, 1);
            Destroy(gameObject);
            CanvasManager_.instance.CashUpdate();
        }
    }
}
