using System.Net.Mail;

/// <summary>
/// Email validation.
/// </summary>
internal class EmailValidator
{
	/// <summary>
	/// Checks whether a text is a valid email address.
	/// </summary>
	/// <param name="email">The email.</param>
	/// <returns>Whether the email is valid.</returns>
	public static bool IsValidEmail(string email)
	{
		try
		{
			var addr = new System.Net.Mail.MailAddress(email);
			// MailAddress also accepts forms such as a display name around the address. Requiring
			// an exact match rejects those.
			return addr.Address == email;
		}
		catch
		{
			return false;
		}
	}
}
