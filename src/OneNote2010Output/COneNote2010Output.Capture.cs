using System;
using System.IO;

namespace OneNote2010Output
{
	public partial class COneNote2010Output
	{
		/// <summary>
		/// Has the host write its current capture to a new temporary image file and returns the file's
		/// path; the caller deletes the file.
		/// </summary>
		private string SaveScreenCapture()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".png");
			m_pSnagIt.SaveCaptureToFile(file);
			return file;
		}
	}
}
