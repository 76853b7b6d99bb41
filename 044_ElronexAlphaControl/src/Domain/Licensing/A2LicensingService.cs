/*
 * Registers the library's licensing service for composition as ILicensingService.
 */
using System.ComponentModel.Composition;

using Elronex.Library.Licensing;

namespace Elronex.AlphaControl.Domain.Licensing
{
	[Export(typeof(ILicensingService))]
	internal class A2LicensingService : LicensingService
	{
	}
}
