// Stand-in for Android.Text.ITextWatcher and the TextChanged event arguments: a TextView calls its watchers each time its text is set.
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
	[Register ("android/text/TextWatcher", DoNotGenerateAcw = true)]
	public interface ITextWatcher : IJavaObject
	{
		void AfterTextChanged (IEditable? s);

		void BeforeTextChanged (ICharSequence? s, int start, int count, int after);

		void OnTextChanged (ICharSequence? s, int start, int before, int count);
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs (IEnumerable<char>? text, int start, int beforeCount, int afterCount)
		{
			Text = text;
			Start = start;
			BeforeCount = beforeCount;
			AfterCount = afterCount;
		}

		public IEnumerable<char>? Text { get; }

		public int Start { get; }

		public int BeforeCount { get; }

		public int AfterCount { get; }
	}
}
