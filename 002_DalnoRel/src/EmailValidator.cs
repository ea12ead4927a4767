/*
 * True only when MailAddress parses the text and its Address equals it exactly.
 */
using System.Net.Mail;

internal class EmailValidator
{
	public static bool IsValidEmail(string emailAddress)
	{
		try
		{
			MailAddress mail = new MailAddress(emailAddress);
			return mail.Address == emailAddress;
		}
		catch
		{
			return false;
		}
	}
}
