/*
 * Loads the scene named by ButtonFunction.LoadedSceneName when a press lands on this object's own
 * collider. Each frame, Update picks touch or mouse input by platform and builds a ray through the
 * UI camera, or through the main camera when that is null. RayCast then checks the first hit.
 * Platforms that are not listed do nothing.
 */
using UnityEngine;

public class GoBack : MonoBehaviour
{

		private Ray ray;
		private RaycastHit hit;

		void Update ()
		{
				switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.Android:
						// Only a single-finger touch counts; with two or more fingers no ray is
						// cast.
						if (Input.touchCount == 1) {
								if (Input.GetTouch (0).phase == TouchPhase.Began) {
										if (UICamera.mainCamera != null) {
												ray = UICamera.mainCamera.ScreenPointToRay (Input.GetTouch (0).position);
										} else {
												ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
										}
										RayCast (ray);
								}
						}
						break;
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsWebPlayer:
				case RuntimePlatform.WindowsEditor:
						if (Input.GetMouseButtonDown (0)) {
								if (UICamera.mainCamera != null) {
										ray = UICamera.mainCamera.ScreenPointToRay (Input.mousePosition);
								} else {
										ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								}
								RayCast (ray);
						}
						break;
				}

		}

		private void RayCast (Ray ray)
		{
				if (Physics.Raycast (ray, out hit) && hit.collider == collider) {
						Application.LoadLevel (ButtonFunction.LoadedSceneName);
				}
		}
}
