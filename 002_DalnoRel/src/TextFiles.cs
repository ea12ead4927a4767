/*
 * Text file helpers that read and write whole files by path, by name within a folder, or through
 * Windows Forms save and open dialogs. They return null or false instead of throwing.
 */
using System.IO;
using System.Windows.Forms;

internal class TextFiles
{
	public static string ReadText(string path)
	{
		try
		{
			// A missing file and a failed read both return null, so callers cannot tell the two
			// apart.
			if (File.Exists(path))
			{
				return File.ReadAllText(path);
			}
			return null;
		}
		catch
		{
			return null;
		}
	}

	public static string ReadTextFrom(string fileName, string directoryName = null)
	{
		try
		{
			// If the folder is null or does not exist, the file is read from the current working
			// directory instead.
			if (directoryName != null && Directory.Exists(directoryName))
			{
				return File.ReadAllText(Path.Combine(directoryName, fileName));
			}

			return File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), fileName));
		}
		catch
		{
			return null;
		}
	}

	public static bool WriteText(string text, string path)
	{
		try
		{
			string folder = Path.GetDirectoryName(path);
			// Missing parent folders are created first; a bare file name has no folder part and is
			// written to the current directory.
			if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}

			File.WriteAllText(path, text);
			return true;
		}
		catch
		{
			return false;
		}
	}

	public static bool WriteTextTo(string text, string fileName, string directoryName = null)
	{
		try
		{
			// Unlike WriteText, this creates no folder: a missing directory silently sends the
			// write to the current directory.
			if (directoryName != null && Directory.Exists(directoryName))
			{
				File.WriteAllText(Path.Combine(directoryName, fileName), text);
				return true;
			}

			File.WriteAllText(Path.Combine(Directory.GetCurrentDirectory(), fileName), text);
			return true;
		}
		catch
		{
			return false;
		}
	}

	public static bool SaveTextAs(string text, out string nameFile, string title = "Save as", string filter = "TXT|*.txt", string directoryName = null)
	{
		nameFile = null;
		try
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				//Title.
				saveFileDialog.Title = title;
				//Filter.
				saveFileDialog.Filter = filter;
				saveFileDialog.FilterIndex = 0;

				//Folder for browse.
				if (directoryName == null || !Directory.Exists(directoryName))
				{
					// With no usable folder the dialog opens where the system chooses, and
					// RestoreDirectory puts the process current directory back after the dialog
					// closes.
					saveFileDialog.RestoreDirectory = true;
				}
				else
				{
					saveFileDialog.InitialDirectory = directoryName;
				}

				//OK and Cancel.
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					//Cancel.
					return false;
				}
				// The file is written after the dialog is disposed; a cancel leaves nameFile null
				// and returns false.
				nameFile = saveFileDialog.FileName;

			}

			//Write file.
			File.WriteAllText(nameFile, text);
			return true;

		}
		catch
		{
			return false;
		}
	}

	public static string OpenTextAs(out string nameFile, string title = "Save as", string filter = "TXT|*.txt", string directoryName = null)
	{
		nameFile = null;
		try
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				//Title.
				openFileDialog.Title = title;
				//Filter.
				openFileDialog.Filter = filter;
				openFileDialog.FilterIndex = 0;

				//Folder for browse.
				if (directoryName == null || !Directory.Exists(directoryName))
				{
					openFileDialog.RestoreDirectory = true;
				}
				else
				{
					openFileDialog.InitialDirectory = directoryName;
				}

				//OK and Cancel.
				if (openFileDialog.ShowDialog() != DialogResult.OK)
				{
					//Cancel.
					return null;
				}
				// nameFile is set before the read, so it can hold a path even when the read then
				// fails and null is returned.
				nameFile = openFileDialog.FileName;

			}

			//Read file.
			return File.ReadAllText(nameFile);

		}
		catch
		{
			return null;
		}
	}
}
