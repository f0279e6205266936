/// <summary>The ad sizes; the number is the server's formatID.</summary>
public enum AA_AdFormat {
	Banner300x250 = 1,
	Banner320x50 = 2,
}
