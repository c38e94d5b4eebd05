using System.IO;
using UnityEngine;
using Xunit;

public class SliderControlTests
{
	// A list area of 100 x 200 at (100, 100) over content 500 high, stepped every frame as a
	// window's Action steps its slider.
	class ListArea : MonoBehaviour
	{
		public SliderControl slider;
		public float offset;

		void Update()
		{
			offset = slider.SliderUpDown(500f);
		}
	}

	// Needs Host.Drag(x1, y1, x2, y2, steps): a mouse-down at the first point, then one frame
	// each of `steps` held-button moves evenly to the second point, then the mouse-up there.
	[Fact]
	public void DragMovesTheOffsetWithTheMouseWithinTheContent()
	{
		string dir = Path.Combine(Path.GetTempPath(), "slider-control-tests");
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
		InputManager input = new GameObject("InputManager").AddComponent<InputManager>();
		ListArea list = new GameObject("list").AddComponent<ListArea>();
		list.slider = new SliderControl(new Rect(100, 100, 100, 200), input);
		Host.Frames(1);
		Assert.Equal(0f, list.offset);
		Assert.True(list.slider.IsNeedDrawBar);

		// Dragged up 120: the content follows the mouse, and the press is no click.
		Host.Drag(150, 250, 150, 130, 4);
		Host.Frames(6);
		Assert.Equal(-120f, list.offset, 3);
		Assert.False(list.slider.IsClick);
		Assert.False(list.slider.IsActiveSliderBottomEvent);

		// Dragged up 400 more: it stops with the content's end at the area's end (200 - 500).
		Host.Drag(150, 290, 150, -110, 4);
		Host.Frames(6);
		Assert.Equal(-300f, list.offset, 3);
		Assert.True(list.slider.IsActiveSliderBottomEvent);

		// Dragged down past the start: it stops at 0.
		Host.Drag(150, 110, 150, 600, 4);
		Host.Frames(6);
		Assert.Equal(0f, list.offset, 3);

		// A tap is a click and does not scroll; a drag starting outside the area does nothing.
		Host.Click(150, 200);
		Host.Frames(2);
		Assert.True(list.slider.IsClick);
		Host.Drag(150, 350, 150, 150, 4);
		Host.Frames(6);
		Assert.Equal(0f, list.offset, 3);
		Assert.True(list.slider.IsClick);
	}
}
