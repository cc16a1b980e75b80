// Stand-in for the vehicle controller's settings asset, which can't be had here: only the
// steering flags that PlayUI reads and sets, in one instance that outlives a scene load.
public class RCC_Settings
{
	public static RCC_Settings Instance { get; } = new RCC_Settings();

	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}
