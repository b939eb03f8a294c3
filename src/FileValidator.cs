using System;
using System.IO;
using System.Linq;

namespace App.Logic;

// Tells whether dropped paths are video files that subtitles can be requested for
public class FileValidator
{
	private static readonly string[] VideoExtensions = { ".avi", ".m4v", ".mkv", ".mov", ".mp4", ".mpeg", ".mpg", ".wmv" };

	/// <summary>
	/// True when there is at least one path and each is an existing file with a video extension, in any case.
	/// </summary>
	public bool CanProcess(string[]? paths)
	{
		return paths != null && paths.Length > 0 && paths.All(path => File.Exists(path)
			&& VideoExtensions.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase));
	}
}
