using Android.Content;
using Android.Util;
using Android.Widget;

using _Microsoft.Android.Resource.Designer;

namespace Taltedex.Android.Core.Messages;

/// <summary>
/// Shows a count inflated into this frame; all constructors inflate so views from XML and code
/// behave alike.
/// </summary>
public class AttachmentsCountView : FrameLayout
{
    private TextView? countView;
    private int count;

    internal int Count
    {
        get
        {
            return count;
        }

        set
        {
            count = value;
            // Setting Count before Initialize has found the text view would throw.
            RefreshCountView();
        }
    }

    public AttachmentsCountView(Context context) : base(context)
    {
        Initialize();
    }

    public AttachmentsCountView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    public AttachmentsCountView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
        Initialize();
    }

    private void Initialize()
    {
        global::Android.Views.View view = ((global::Android.Views.LayoutInflater)Context!
            .GetSystemService(Context.LayoutInflaterService)!)
            .Inflate(Resource.Layout.AttachmentsCountView, this)!;

        countView = view.FindViewById<TextView>(Resource.Id.AttachmentsCountViewCount);
    }

    private void RefreshCountView()
    {
        // N0 adds group separators per the current culture, e.g. 1234 shows as "1,234" in English.
        countView!.Text = Count.ToString("N0");
    }
}
