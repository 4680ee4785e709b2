/// <summary>
/// Chooses which rigidbody motion to serialize: linear velocity, angular velocity, or both.
/// </summary>
public enum OnSerializeRigidBody
{
	OnlyVelocity,
	OnlyAngularVelocity,
	All
}
