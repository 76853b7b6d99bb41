/*
 * Registers the tag-writer manager type and a factory with the service locator. Start resolves the
 * manager once and keeps it, and Dispose releases it.
 */
using System;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.Device.TagWriter;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;

namespace Elronex.AlphaService.Addin.TagWriter
{
	[AddinExport]
	public class Addin : IAddin, IDisposable
	{
		private TagWriterManager _manager;

		#region IAddin Members

		public void Initialize()
		{
			ServiceLocator.Instance.Add<TagWriterManager, TagWriterManager>();
			ServiceLocator.Instance.Add<ITagWriterFactory>(new TagWriterFactory());
		}

		public void Start()
		{
			if (_manager == null)
			{
				_manager = ServiceLocator.Instance.Resolve<TagWriterManager>();
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// The null check and the reset to null make a second Dispose call do nothing.
			if (_manager != null)
			{
				_manager.Dispose();
				_manager = null;
			}
		}

		#endregion
	}
}
