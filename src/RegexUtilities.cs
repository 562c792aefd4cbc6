using System.Text.RegularExpressions;

/// <summary>
/// Text helpers for the server's replies.
/// </summary>
public class RegexUtilities {

	/// <summary>
	/// Strips the whitespace and control characters around the token, so "{AVALIABLE}\r\n" gives
	/// "{AVALIABLE}".
	/// </summary>
	public string Prepare (string text) {
		return Regex.Replace(text, @"^[\s\p{C}]+|[\s\p{C}]+$", string.Empty);
	}
}
