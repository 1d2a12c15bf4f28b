/*
 * Stores values that outlast scene loads: the score, first-run and first role-choice flags, a
 * trigger gate and a stored move speed. Instance finds the object named DontDestroyReal once and
 * caches it, and Start marks that object to survive loading.
 */
using UnityEngine;

public class DontDestroyReal : MonoBehaviour {
    private static DontDestroyReal _instance;
    public int currentScore;
    public bool isFirst = true;
    public bool isFirstChooseRole = true;
    public bool isScore = true;
    public bool isTrigger = true;//控制触发器
    /// <summary>
    /// Starts at 4500, half of 9000.
    /// </summary>
    public float cunchuMoveSpeed = 9000f * 0.5f;
    
    public static DontDestroyReal Instance//静态属性,不会被销毁.
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("DontDestroyReal").GetComponent<DontDestroyReal>();
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Start () {
        // Applies to the whole GameObject, so these field values carry into later scenes.
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
