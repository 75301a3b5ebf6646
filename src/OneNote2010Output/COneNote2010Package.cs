/*
 * A COM-visible package setup component for the host whose Install and Uninstall steps take no
 * action.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SNAGITLib;

namespace OneNote2010Output
{
	[Guid("3D5BCE12-266A-472A-9272-C3278941B4CC"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	public class COneNote2010Package : MarshalByRefObject, IPackageSetup
	{
		public void Install()
		{
		}
		public void Uninstall()
		{
		}
	}
}
