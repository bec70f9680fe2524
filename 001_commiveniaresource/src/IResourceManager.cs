/*
 * Contract for fetching label strings by key in a selectable language.
 */
using System;

namespace com.mivenia.resource
{
	public enum ISOCode { en, de, es, fr, it, EN = en, DE = de, ES = es, FR = fr, IT = it };

	public interface IResourceManager
	{
		string GetLabel(String resourceKey);
		ISOCode Language { get; set; }
	}
}
