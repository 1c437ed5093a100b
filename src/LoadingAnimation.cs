/*
 * Spinning loading indicator: Start sets the LabLoading label to the MainMenu "WaitOne" text when
 * isPay is set, otherwise to "Loading". Each frame, two objects then turn around their own
 * positions in opposite directions.
 */
using UnityEngine;

public class LoadingAnimation : MonoBehaviour {
	public GameObject bigTu;
	public GameObject samllTu;
    public bool isPay = false;
	public float speed = 45;
	// Use this for initialization
	void Start () {
        if (isPay)
        {
            // GameObject.Find needs an active object named LabLoading with a UILabel in the scene
            // when Start runs.
            GameObject.Find("LabLoading").GetComponent<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("WaitOne");
        }
        else
        {
            GameObject.Find("LabLoading").GetComponent<UILabel>().text = StaticGameScripts.GetSceneScript("MainMenu").GetScript("Loading");
        }
	}
	
	// Update is called once per frame
	void Update () {
		// The angle is in degrees per second and the axes are opposite. With speed 45 the small
		// piece turns 90°/s one way and the big piece 45°/s the other way.
		samllTu.transform.RotateAround(samllTu.transform.position,Vector3.back,Time.deltaTime*speed*2);
		bigTu.transform.RotateAround(bigTu.transform.position,Vector3.forward,Time.deltaTime*speed);
	}
}
