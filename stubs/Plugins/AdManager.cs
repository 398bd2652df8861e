// Stands in for AdManager, the wrapper around the ad SDKs (banner, direct-tap icons, the fello
// offer wall and the exchanger). It shows no ad: it keeps what it was last asked in public fields
// and prints each call on standard output.
using UnityEngine;

public class AdManager
{
	public enum Pos_X { LEFT, CENTER, RIGHT }
	public enum Pos_Y { TOP, CENTER, BOTTOM }

	private const string LOG_PREFIX = "[AdManager] ";

	/// Always there; a test may put a fresh one in its place.
	public static AdManager instance = new AdManager();

	public bool bannerShown;
	public Pos_X bannerPosX = Pos_X.CENTER;
	public Pos_Y bannerPosY = Pos_Y.BOTTOM;
	public bool directTap;
	public string directTapArgs = "";	// the other SetDirectTap arguments, as they were given
	public bool visible = true;
	public bool felloState;
	public int exchangerCount;	// times ShowExchanger was called

	public void SetBannerPos( Pos_X _x, Pos_Y _y )
	{
		bannerPosX = _x;
		bannerPosY = _y;
		Print( "SetBannerPos(" + _x + ", " + _y + ")" );
	}

	public void ShowAdBanner( bool _show )
	{
		bannerShown = _show;
		Print( "ShowAdBanner(" + _show + ")" );
	}

	public void SetDirectTap( bool _show, int _num0, int _num1, string _direction, string _position )
	{
		directTap = _show;
		directTapArgs = _num0 + ", " + _num1 + ", " + _direction + ", " + _position;
		Print( "SetDirectTap(" + _show + ", " + directTapArgs + ")" );
	}

	public void SetFelloState( bool _state )
	{
		felloState = _state;
		Print( "SetFelloState(" + _state + ")" );
	}

	public void MakeVisible( bool _visible )
	{
		visible = _visible;
		Print( "MakeVisible(" + _visible + ")" );
	}

	public void ShowExchanger()
	{
		exchangerCount++;
		Print( "ShowExchanger()" );
	}

	/// One line of what the ads would show, for the Player's `show` command.
	public string Describe()
	{
		return "banner " + ( bannerShown ? "shown" : "hidden" ) + " at " + bannerPosX + "/" + bannerPosY
			+ ", visible " + visible
			+ ", direct tap " + directTap + ( directTapArgs.Length > 0 ? " (" + directTapArgs + ")" : "" )
			+ ", fello " + felloState
			+ ", exchanger shown " + exchangerCount + " time(s)";
	}

	private static void Print( string _call )
	{
		System.Console.WriteLine( LOG_PREFIX + _call );
	}
}
