//! Whether this is a debug build; set in the scene.
public class DebugManager : SingletonMonoBehaviour<DebugManager>
{
	public bool isDebug;
}
