/*
 * Each frame, turns this object toward the checkpoint at CameraViewScript's count, or toward the
 * finish point once count equals the checkpoint total.
 */
using UnityEngine;

public class ArrowLook : MonoBehaviour
{

	private void Update()
	{

		if (CameraViewScript.instance.count == FreeModeGameManager.instance.checkpoints.Length)
		{

			gameObject.transform.LookAt(FreeModeGameManager.instance.finishoint.transform.position);

		}
		else
		{

			gameObject.transform.LookAt(FreeModeGameManager.instance.checkpoints[CameraViewScript.instance.count].transform.position);

		}

	}
}
