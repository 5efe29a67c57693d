/*
 * Keeps inspector references to an achievement panel, its manager and a set of panel objects; its
 * lifecycle methods carry out no work.
 */
using UnityEngine;
public class AchievementEffect : MonoBehaviour {
    public Vector3 [] pos;
    public GameObject achievementPanel;
    public RVP.AchievementManager achievementManager;
    public GameObject [] panel_;
    private RectTransform[] rectTransform_;
    void Awake()
    {
        for (int i = 0; i < panel_.Length; i++)
        {
        }
    }
    void OnEnable()
    {
        

    }

    void Start () {
        
	}
	
	void Update () {
		
	}
}
