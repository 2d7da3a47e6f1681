using UnityEngine;
using Xunit;

public class CheckUpToolsTests : Play
{
	[Fact]
	public void TongueDepressorOntoThePointerOpensTheMouthAndShowsTheNextTool()
	{
		var leaf = Tool<CheckUpLeaf>(-4, 0);
		Off(leaf.SadMouth, leaf.Nexttool, leaf.StarParticles);
		leaf.SteelPointer.transform.position = new Vector3(1, 1, 0);
		Drag(leaf, leaf.SteelPointer);
		Assert.True(leaf.SadMouth.activeSelf && leaf.StarParticles.activeSelf && leaf.GetComponent<AudioSource>().enabled);
		Assert.Null(leaf.GetComponent<BoxCollider>());
		Player.Run(0.6f);
		Assert.False(leaf.SadMouth.activeSelf);
		Assert.True(leaf.Nexttool.activeSelf && Child(leaf.Buttons, 1).GetComponent<ScaleTo>().enabled);
		Assert.Equal(-6.77f, X(Child(leaf.Buttons, 0)));
		Assert.Equal(-3.96f, X(Child(leaf.Buttons, 1)));
	}

	[Fact]
	public void TongueDepressorDroppedElsewhereGoesBack()
	{
		var leaf = Tool<CheckUpLeaf>(-4, 0);
		leaf.SteelPointer.transform.position = new Vector3(1, 1, 0);
		DropAway(leaf);
		Assert.Equal(new Vector3(-3.988f, -0.06f, 0), leaf.transform.position);
		Assert.False(leaf.IsDone || leaf.SteelPointer.activeSelf);
	}
}
