// A plain stand-in for Unity's UI text, not Unity itself: it draws a label by printing "name: text"
// on a line of its own when the text changes.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string shown;

		public string text {
			get { return shown; }
			set {
				if(value != shown) Debug.Log(name + ": " + value);
				shown = value;
			}
		}
	}
}
