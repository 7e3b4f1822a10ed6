/// <summary>
/// Five subscription states with explicit values, from NoInternet at 0 to Done at 4.
/// </summary>
public enum SubscribeState
{
	NoInternet = 0,
	BadEmail = 1,
	Sending = 2,
	Subscribed = 3,
	Done = 4,
}
