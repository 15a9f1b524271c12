/// <summary>
/// The shield pick-up: bursts into particles as the worn shield does, then is removed for good.
/// </summary>
public class Shield : Shielded {

	public new void Destroyed() {
		base.Destroyed();
		Destroy(gameObject);
	}
}
