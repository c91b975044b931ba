// Stand-in for Java.Lang.ICharSequence: a piece of text held by a Java object; its ToString gives the characters.
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/CharSequence", DoNotGenerateAcw = true)]
	public interface ICharSequence : IJavaObject
	{
	}
}
