/*
 * Steps the level carousel: each click adds direction to a shared 1-based index, pans the camera
 * sideways by panDistance and shows or hides the arrows at the ends.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {
	
	public int direction = 1;
	/// <summary>
	/// Static, so the next and previous buttons share one position; LoadWindow resets it to 1.
	/// </summary>
	public static int levelIndex = 1;
	public float xStartPosition;
	public float panDistance;
	public GameObject camera;
	public GameObject previousButton;
	public GameObject nextButton;
	
	void OnClick(){
		
		levelIndex += direction;
		Vector3 cameraStart = camera.transform.localPosition;
		camera.transform.localPosition = new Vector3(cameraStart.x + (direction * panDistance), cameraStart.y, cameraStart.z);
		
		// With five levels, the next arrow hides at index 5 and the previous arrow at index 1.
		if(levelIndex == LevelData.GetLevels().Length){
			nextButton.SetActive(false);
		}else{
			nextButton.SetActive(true);	
		}
		
		if(levelIndex == 1){
			previousButton.SetActive(false);
		}else{
			previousButton.SetActive(true);	
		}
	}
}
