/*
 * Moves the camera object between horizontal play areas and scrolls it inside the bounds of the
 * current one. Start prepares an unplayed music controller for each area that has a clip, then
 * enters SelectedScene. GoToScene stops the old area's music, raises the load event, logs the
 * screen, starts the new music and places the camera at the area's navigator. ScreenScroll clamps
 * moves to the area's Left and Right marks and drags the navigator along, so each area reopens
 * where it was left.
 */
using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Per-area settings: Left and Right mark the horizontal limits, Navigator stores the camera
	/// position and sceneClip is the optional music.
	/// </summary>
	[System.Serializable]
	public class Scene
	{
		public enum Type:byte
		{
			MainMenu,
			Yard,
			FirstFloor,
			SecondFloorHallway,
			Bathroom,
			KidsRoom,
			GrandBedRoom,
			Celler
		}

		public Type currentScene;

		public Transform Right;
		public Transform Left;
		public Transform Navigator;
		public AudioClip sceneClip;

		[HideInInspector]
		public AudioController controller;

		public float volume = 1f;

		public bool Loop = true;

	}

	public class ScreenManager : MonoBehaviour
	{

		public System.Action<Scene.Type> OnLoadedScreen;
		public static ScreenManager Instance;
		public Scene.Type SelectedScene;
		public Scene[] Scenes;
		Transform navigator;
	
	
		private Scene exScene;
		private Scene currentScene;
		
		// ----------------------------------------------------------------
		// Properties
		// ----------------------------------------------------------------

		public Scene.Type PreviousScene { get; set; }

		// ----------------------------------------------------------------
		// MonoBehaviour methods
		// ----------------------------------------------------------------

		void Awake ()
		{    
			Instance = this;        
		}
	
		void Start ()
		{
			foreach (var scene in Scenes) {

				if(scene.sceneClip != null )
					scene.controller =  SoundManager.Instance.Init(SoundManager.SoundType.Music,scene.sceneClip.name,scene.volume, scene.Loop);
			}
		
			GoToScene (SelectedScene);
		
		}
	
		void MoveOnScreen (GameObject screenGUI, bool show)
		{
			// Hides a UI panel by shifting both RectTransform offsets up 2000 units, or shows it
			// by setting them to zero.
			int x = ((show == true) ? 0 : 2000);
			screenGUI.GetComponent<RectTransform> ().offsetMax = new Vector2 (0f, x);
			screenGUI.GetComponent<RectTransform> ().offsetMin = new Vector2 (0f, x);
		}
	
		void MoveCamera (float minX, float maxX, Vector2 scrollDelta)
		{
			float pad = 0.01f;
			float halfWidth = Camera2D.Instance.Width / 2f;
		
			// Moves only while both camera edges are inside the bounds; the new x is clamped so
			// the view stays inset from each mark by half its width plus pad.
			if (Camera2D.Instance.MiddleLeft.x > minX) {
			
				if (Camera2D.Instance.MiddleRight.x < maxX) {
					transform.position = new Vector3 (Mathf.Clamp (transform.position.x - scrollDelta.x, minX + halfWidth + pad, maxX - halfWidth - pad), transform.position.y, transform.position.z);
					navigator.position = transform.position;
				}
			}
		}
	
		public void GoToScene (Scene.Type nextScene, float percentage = 0.5f)
		{    
			float xPos = 0;
			
			PreviousScene = SelectedScene;

			exScene = currentScene;

			if (exScene != null && exScene.controller != null)
			{
				exScene.controller.Stop();
			}

			EventsManager.Instance.TriggerLoadScene(nextScene);

			if(GoogleAnalyticsV4.instance != null){
				GoogleAnalyticsV4.instance.LogScreen(nextScene.ToString());
			}else{
				Debug.Log("GOOGLE ANALYTICS IS NOT WORKING!!!");
			}
			
			foreach (Scene scene in Scenes) {
			
				if (nextScene == scene.currentScene) {

					currentScene = scene;

					navigator = scene.Navigator;
					// Camera x for a first visit, between the leftmost and rightmost centres that
					// fit; e.g. Left 0, Right 20, Width 10, percentage 0.5 gives Lerp(5.01, 14.99,
					// 0.5) = 10.
					xPos = Mathf.Lerp (scene.Left.position.x + GetComponent<Camera2D> ().Width / 2f + 0.01f, scene.Right.position.x - GetComponent<Camera2D> ().Width / 2f - 0.01f, percentage);
				
					break;		
				}
			
			}

			if (currentScene.controller != null)
			{
				currentScene.controller.Play();
			}

			// The tag marks a navigator as placed, so only the first visit uses xPos and later
			// visits reuse the stored position.
			if (navigator.tag == "Untagged") {
			
				navigator.tag = "Navigator";
				navigator.position = new Vector3 (xPos, transform.position.y, transform.position.z);
			}
			transform.position = navigator.position;

			transform.position = new Vector3 (transform.position.x, 7.68f, transform.position.z);
			
			SelectedScene = nextScene;

			if (OnLoadedScreen != null)
				OnLoadedScreen (SelectedScene);

		}
	
		public void ScreenScroll (Vector3 scrollDelta)
		{
		
			foreach (Scene scene in Scenes) {
			
				if (SelectedScene == scene.currentScene) {
				
					MoveCamera (scene.Left.position.x, scene.Right.position.x, scrollDelta);
				
					break;
				
				}
			
			}
		}

	}
}
