using System.Windows.Forms;
using System.IO;

/// <summary>
/// File reading and writing.
/// </summary>
internal class FileHelper
{
	/// <summary>
	/// Reads the text of a file.
	/// </summary>
	/// <param name="path">The file path.</param>
	/// <returns>The text, or null.</returns>
	public static string ReadFileText(string path)
	{
		try
		{
			// A missing file and a read error both give null, so callers cannot tell them apart.
			if (File.Exists(path))
				return File.ReadAllText(path);
			return null;
		}
		catch { return null; }
	}

	/// <summary>
	/// Reads the text of a file in a directory or in the current directory.
	/// </summary>
	/// <param name="fileName">The file name.</param>
	/// <param name="directory">The directory.</param>
	/// <returns>The text, or null.</returns>
	public static string ReadFileFromDirectory(string fileName, string directory = null)
	{
		try
		{
			// A directory that does not exist falls back to the current working directory rather
			// than failing.
			if (directory != null && Directory.Exists(directory))
				return File.ReadAllText(Path.Combine(directory, fileName));

			string currentDirectory = Directory.GetCurrentDirectory();
			return File.ReadAllText(Path.Combine(currentDirectory, fileName));
		}
		catch { return null; }
	}

	/// <summary>
	/// Writes text to a file, creating its directory.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <param name="path">The file path.</param>
	/// <returns>Whether the file was written.</returns>
	public static bool WriteFileText(string text, string path)
	{
		try
		{
			string directory = Path.GetDirectoryName(path);

			// A bare file name has no directory part. It is written relative to the current
			// directory without creating anything.
			if (string.IsNullOrEmpty(directory) == false && Directory.Exists(directory) == false)
				Directory.CreateDirectory(directory);

			File.WriteAllText(path, text);
			return true;
		}
		catch { return false; }
	}

	/// <summary>
	/// Writes text to a file in a directory or in the current directory.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <param name="fileName">The file name.</param>
	/// <param name="directory">The directory.</param>
	/// <returns>Whether the file was written.</returns>
	public static bool WriteFileToDirectory(string text, string fileName, string directory = null)
	{
		try
		{
			// No directory is created here. A missing directory falls back to the current working
			// directory.
			if (directory != null && Directory.Exists(directory))
			{
				File.WriteAllText(Path.Combine(directory, fileName), text);
				return true;
			}

			string actualDirectory = Directory.GetCurrentDirectory();
			File.WriteAllText(Path.Combine(actualDirectory, fileName), text);
			return true;
		}
		catch { return false; }
	}

	/// <summary>
	/// Asks for a file and writes text to it.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <param name="fileName">The chosen file.</param>
	/// <param name="title">The dialog title.</param>
	/// <param name="extension">The extension filter.</param>
	/// <param name="fileDirectory">The initial directory.</param>
	/// <returns>Whether the file was written.</returns>
	public static bool SaveFileWithDialog(string text, out string fileName, string title = "Save as", string extension = "TXT|*.txt", string fileDirectory = null)
	{
		// Assigned first so the out value is null when the dialog is cancelled or an exception is
		// thrown.
		fileName = null;
		try
		{
			using (var dialog = new SaveFileDialog())
			{
				dialog.Title = title;
				dialog.Filter = extension;
				dialog.FilterIndex = 0;

				// Without a usable directory, RestoreDirectory keeps the dialog from changing the
				// current directory that the other helpers fall back to.
				if (fileDirectory == null || Directory.Exists(fileDirectory) == false)
					dialog.RestoreDirectory = true;
				else
					dialog.InitialDirectory = fileDirectory;

				if (dialog.ShowDialog() != DialogResult.OK)
					return false;

				fileName = dialog.FileName;
			}

			// The write happens after the dialog is disposed. fileName stays set even if the write
			// fails and false is returned.
			File.WriteAllText(fileName, text);
			return true;
		}
		catch { return false; }
	}

	/// <summary>
	/// Asks for a file and reads its text.
	/// </summary>
	/// <param name="fileName">The chosen file.</param>
	/// <param name="title">The dialog title.</param>
	/// <param name="extension">The extension filter.</param>
	/// <param name="fileDirectory">The initial directory.</param>
	/// <returns>The text, or null.</returns>
	public static string OpenFileWithDialog(out string fileName, string title = "Open", string extension = "TXT|*.txt", string fileDirectory = null)
	{
		fileName = null;
		try
		{
			using (var dialog = new OpenFileDialog())
			{
				dialog.Title = title;
				dialog.Filter = extension;
				dialog.FilterIndex = 0;

				if (fileDirectory == null || Directory.Exists(fileDirectory) == false)
					dialog.RestoreDirectory = true;
				else
					dialog.InitialDirectory = fileDirectory;

				if (dialog.ShowDialog() != DialogResult.OK)
					return null;

				fileName = dialog.FileName;
			}

			// fileName stays set even when the read fails and null is returned.
			return File.ReadAllText(fileName);
		}
		catch { return null; }
	}
}
