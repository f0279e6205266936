/// <summary>The platforms that TrackAnywhere tells apart; the number is the server's platformID.</summary>
public enum AA_Platform {
	Unknown = 0,
	iOS = 1,
	Android = 2,
	Mac = 3,
	Windows = 4,
}
