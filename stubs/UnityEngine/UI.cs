// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems, .U2D): components that keep their state; nothing is drawn.
// Written from the scripts' calls; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public abstract class UnityEventBase { }
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object
	{
		/// <summary>
		/// Any name yields a new Sprite with that name in this stub, unlike Unity, which returns
		/// null for a name the atlas lacks.
		/// </summary>
		public Sprite GetSprite(string name) { return new Sprite { name = name }; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public float fillAmount = 1;
		public int fillOrigin;
	}

	public class RawImage : MaskableGraphic { public Texture texture; }

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white };
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override Component CloneFor(GameObject to)
		{
			var b = (Button)base.CloneFor(to);
			b.onClick = new ButtonClickedEvent();
			return b;
		}
	}

	public class InputField : Selectable
	{
		string value = "";
		// the field shows its text in its child Text
		public string text { get { return value; } set { this.value = value; transform.Find("Text").GetComponent<Text>().text = value; } }
		public bool isFocused { get; private set; }
		/// <summary>
		/// Focus is set at once here; Unity's InputField only takes focus on a later frame update.
		/// </summary>
		public void ActivateInputField() { isFocused = true; }
	}
}
