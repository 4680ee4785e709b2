// Stand-in for the camera image-effect scripts (bloom, motion blur, fish-eye): they hold the values the game sets and draw nothing.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
	public float intensity = 0.4f;
	public float threshhold = 0.6f;
}

public class SimpleMotionBlur : MonoBehaviour
{
	public float blurAmount;
}

public class MyFishEye : MonoBehaviour
{
	public float fisheye = 0.1f;
	public float angle;
	public Vector2 radius;
	public Vector2 center;
}
