/*
 * Contract for objects carrying an integer tag that can be read and set.
 */
namespace Elronex.Link.Reports
	{
	public interface ITaggable
		{
		int Tag { get; set; }
		}
	}
