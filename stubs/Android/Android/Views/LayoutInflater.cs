// Stand-in for Android.Views.LayoutInflater: builds stand-in views from the app's layout XML, one view per element, by tag name.
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/LayoutInflater", DoNotGenerateAcw = true)]
	public class LayoutInflater : Java.Lang.Object
	{
		/// <summary>
		/// Set by the fragment layer: turns a &lt;fragment&gt; (or FragmentContainerView) element into the
		/// fragment's view, given the inflater's context, the parent being filled and the element's
		/// attributes (android:name, android:id, android:tag). The inflater sets the element's id on
		/// the returned view when it has none and adds it to the parent.
		/// </summary>
		public static Func<Context, ViewGroup?, IAttributeSet, View>? FragmentTagHandler { get; set; }

		static readonly string [] fragmentTags = { "fragment", "androidx.fragment.app.FragmentContainerView" };
		static readonly Dictionary<string, Type?> viewTypes = new Dictionary<string, Type?> ();

		protected LayoutInflater (Context context) { Context = context; }

		public Context Context { get; }

		public static LayoutInflater From (Context context) => new LayoutInflater (context);

		public virtual View Inflate (int resource, ViewGroup? root) => Inflate (resource, root, root != null);

		/// <summary>
		/// Builds the layout's views; attached to <paramref name="root"/> (and root returned) when
		/// <paramref name="attachToRoot"/>, else the layout's own root view is returned.
		/// </summary>
		public virtual View Inflate (int resource, ViewGroup? root, bool attachToRoot)
		{
			var element = ResourceTable.LoadXml (resource);
			if (element.Name.LocalName == "merge") {
				if (root == null || !attachToRoot)
					throw new InvalidOperationException ("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
				InflateChildren (element, root);
				return root;
			}
			var view = CreateView (element, root);
			if (view is ViewGroup group)
				InflateChildren (element, group);
			if (root != null && attachToRoot) {
				root.AddView (view);
				return root;
			}
			return view;
		}

		void InflateChildren (XElement parentElement, ViewGroup parent)
		{
			foreach (var element in parentElement.Elements ()) {
				if (element.Name.LocalName == "include") {
					var layout = new XmlAttributeSet (element).GetAttributeValue (null, "layout")!;
					Inflate (ResourceTable.GetIdentifier ("layout", layout.Substring (layout.IndexOf ('/') + 1)), parent, true);
					continue;
				}
				var view = CreateView (element, parent);
				if (view is ViewGroup group && !IsFragmentTag (element))
					InflateChildren (element, group);
				parent.AddView (view);
			}
		}

		static bool IsFragmentTag (XElement element) => fragmentTags.Contains (element.Name.LocalName);

		View CreateView (XElement element, ViewGroup? parent)
		{
			var attrs = new XmlAttributeSet (element);
			var name = element.Name.LocalName;
			if (IsFragmentTag (element)) {
				var handler = FragmentTagHandler ?? throw new InvalidOperationException ($"No fragment layer to inflate <{name}>: LayoutInflater.FragmentTagHandler is not set.");
				var fragmentView = handler (Context, parent, attrs);
				var id = attrs.GetAttributeValue (XmlAttributeSet.AndroidNamespace, "id");
				if (fragmentView.Id == View.NoId && id != null)
					fragmentView.Id = XmlAttributeSet.IdOf (id);
				return fragmentView;
			}
			var type = FindViewType (name) ?? throw new InvalidOperationException ($"Binary XML file: Error inflating class {name}: no such view type.");
			try {
				return (View) Activator.CreateInstance (type, Context, (IAttributeSet) attrs)!;
			} catch (TargetInvocationException e) when (e.InnerException != null) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		/// <summary>
		/// The view class a tag names: a plain name is an android.widget or android.view class; a
		/// dotted name is matched against the Java name a type is registered under, its lower-cased
		/// namespace plus class name (the name .NET for Android gives an app's own views), or its
		/// full .NET name.
		/// </summary>
		static Type? FindViewType (string name)
		{
			lock (viewTypes) {
				if (viewTypes.TryGetValue (name, out var found))
					return found;
				var names = name.Contains ('.') ? new [] { name } : new [] { "android.widget." + name, "android.view." + name };
				foreach (var type in AllViewTypes ()) {
					var register = type.GetCustomAttribute<RegisterAttribute> (false)?.Name.Replace ('/', '.').Replace ('$', '.');
					var lowered = type.Namespace?.ToLowerInvariant () + "." + type.Name;
					if (names.Any (n => n == register || n == lowered || n == type.FullName)) {
						found = type;
						break;
					}
				}
				viewTypes [name] = found;
				return found;
			}
		}

		static IEnumerable<Type> AllViewTypes ()
			=> AppDomain.CurrentDomain.GetAssemblies ()
				.SelectMany (a => { try { return a.GetTypes (); } catch (ReflectionTypeLoadException e) { return e.Types.OfType<Type> ().ToArray (); } })
				.Where (t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof (View).IsAssignableFrom (t));
	}
}
