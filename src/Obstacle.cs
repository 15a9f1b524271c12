/// <summary>
/// Bursts into particles as the shield does, then is removed for good.
/// </summary>
public class Obstacle : Shielded {

	public new void Destroyed() {
		base.Destroyed();
		Destroy(gameObject);
	}
}
