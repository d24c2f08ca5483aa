/*
 * An empty subclass of HandMenuBase that declares no members of its own.
 */
namespace MellaRix.UI.HandMenu
{
	public class MainHandMenu : HandMenuBase
	{
		
	}
}
