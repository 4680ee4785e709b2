using UnityEngine;
using System;

/// <summary>
/// Main Scaleform Classes for Unity
/// </summary>
public class ScaleFormRTT : SFRTT
{
	private bool bSucceeded = false;
	
	//initialize the main object for starting the Scaleform system
	public ScaleFormRTT ()
	{
	}
	
	
	/// <summary>
	/// Runs the base start-up, after logging, before Update begins retrying the render-texture
	/// setup.
	/// </summary>
	public override void Start ()
	{
		Debug.Log("Start");
		base.Start ();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// Retries every frame until a movie has been created, so setup waits for the SFCamera to
		// exist.
		if (!bSucceeded)
		{
			SFCamera pFindCamera = FindObjectOfType(typeof(SFCamera)) as SFCamera;
			Debug.Log("Camera = " + pFindCamera);
			if (pFindCamera == null)
				// basically the code will give up here if the SFCamera is not found
				// so avoid accessing script before Awake()!!!
				return;
			
			Type cType;
			// With no MovieClassName nothing is ever created and this check repeats each frame.
			if (MovieClassName != null)
			{
				cType = Type.GetType (MovieClassName);
				Type genType = Type.GetType (typeof(Scaleform.GFx.Movie).AssemblyQualifiedName);
				// A name that fails to resolve or is not a Movie subclass falls back to the
				// generic Movie type.
				if (cType != null && cType.IsSubclassOf (genType))
				{
					// now create the render texture movie
					if (CreateRenderMovie (pFindCamera, cType))
					{
						bSucceeded = true;
					}
				}
				else
				{
					// now create the render texture movie
					if (CreateRenderMovie (pFindCamera, genType))
					{
						bSucceeded = true;
					}
				}
			}
		}
	}
}
