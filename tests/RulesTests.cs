/*
 * Checks the rules behind those jobs directly on the app's components, built by hand on new game
 * objects after a player loop reset rather than through scenes. It covers the protection percent
 * and the grade lookup, the arc graph's degrees, colours, text and history, and the battery
 * display. The Graph helper builds a ViewArcGraph with a text, the shared grade steps, five
 * colours and a chosen number of inactive arcs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules that the jobs rest on, through the app's classes on the engine stand-in.
/// </summary>
public class RulesTests
{
	public RulesTests()
	{
		PlayerLoop.Reset();
	}

	/// <summary>
	/// A value takes the last step it is strictly above, with the first step as the floor.
	/// </summary>
	private static readonly float[] GRADE_STEPS = { 0f, 20f, 40f, 60f, 80f };

	[Fact]
	public void ProtectionPercentInvertsTheClampedShareAndGradesAboveEachStep()
	{
		LightTransmissionResult result = new GameObject("Result").AddComponent<LightTransmissionResult>();
		result.m_fUvMaxValue = 50f;
		result.m_fGradeSteps = GRADE_STEPS;
		result.m_strGradeTextID = new[] { "G1", "G2", "G3", "G4", "G5" };

		// With a maximum of 50, the percent is 100 minus the clamped share of the maximum. A
		// reading of 20 gives 100 - 40 = 60, -5 clamps to a zero share and gives 100, and 80
		// clamps to a full share and gives 0.
		Assert.Equal(60f, result.ComputeProtectionPercent(20f));
		Assert.Equal(100f, result.ComputeProtectionPercent(-5f));
		Assert.Equal(0f, result.ComputeProtectionPercent(80f));

		// 50 is above 40 and takes the third grade. 20 is not above 20 and stays on the first, as
		// does 0, while 100 takes the last.
		Assert.Equal("G3", result.GetUVProtectionValueID(50f));
		Assert.Equal("G1", result.GetUVProtectionValueID(20f));
		Assert.Equal("G1", result.GetUVProtectionValueID(0f));
		Assert.Equal("G5", result.GetUVProtectionValueID(100f));
	}

	private static ViewArcGraph Graph(int nArcs)
	{
		GameObject go = new GameObject("Graph");
		ViewArcGraph graph = go.AddComponent<ViewArcGraph>();
		graph.m_txtViewValue = go.AddComponent<Text>();
		graph.m_fGradeSteps = GRADE_STEPS;
		graph.m_gradeColors = new[] { new Color(1f, 0f, 0f), new Color(1f, 0.5f, 0f), new Color(1f, 1f, 0f), new Color(0.5f, 1f, 0f), new Color(0f, 1f, 0f) };
		graph.m_s2dArcGraph = new Shaper2D[nArcs];
		for (int i = 0; i < nArcs; i++)
		{
			GameObject arc = new GameObject("Arc_" + i);
			arc.transform.parent = go.transform;
			// Arcs start inactive so the tests can see SetValue and PushValue switch them on.
			arc.SetActive(false);
			graph.m_s2dArcGraph[i] = arc.AddComponent<Shaper2D>();
		}
		return graph;
	}

	[Fact]
	public void ArcGraphTurnsPercentIntoDegreesRotationColourAndRoundedText()
	{
		ViewArcGraph graph = Graph(4);

		// 25% is 25 × 3.6 = 90 degrees, and since 25 is above 20 the second colour is used.
		Assert.True(graph.SetValue(25f));
		Assert.True(graph.m_s2dArcGraph[0].gameObject.activeSelf);
		Assert.Equal(90f, graph.m_s2dArcGraph[0].arcDegrees, 3);
		Assert.Equal(0f, graph.m_s2dArcGraph[0].rotation, 3);
		Assert.Equal(new Color(1f, 0.5f, 0f), graph.m_s2dArcGraph[0].innerColor);
		Assert.Equal("25%", graph.m_txtViewValue.text);

		graph.SetValue(49.5f);
		Assert.Equal("50%", graph.m_txtViewValue.text);
		Assert.Equal(new Color(1f, 1f, 0f), graph.m_s2dArcGraph[0].outerColor);

		// 150 clamps to a full 360-degree circle with rotation 90 and is shown as 100%.
		graph.SetValue(150f);
		Assert.Equal(360f, graph.m_s2dArcGraph[0].arcDegrees, 3);
		Assert.Equal(90f, graph.m_s2dArcGraph[0].rotation, 3);
		Assert.Equal("100%", graph.m_txtViewValue.text);

		// 20 is not above 20, so it keeps the first colour. An arc index equal to the arc count is
		// rejected with false.
		Assert.Equal(new Color(1f, 0f, 0f), graph.GetColor(20f));
		Assert.False(graph.SetValue(4, 10f));
	}

	[Fact]
	public void ArcGraphPushesIntoTheHistoryUntilFullAndResetClearsIt()
	{
		ViewArcGraph graph = Graph(4);
		graph.SetValue(30f);

		// Each push copies the live value into arc 1 and moves older history one arc along. A
		// value of 30 becomes 108 degrees; after 60 is pushed, arc 1 holds 216 and arc 2 holds
		// 108.
		Assert.False(graph.PushValue());
		Assert.Equal(108f, graph.m_s2dArcGraph[1].arcDegrees, 3);
		graph.SetValue(60f);
		Assert.False(graph.PushValue());
		Assert.Equal(216f, graph.m_s2dArcGraph[1].arcDegrees, 3);
		Assert.Equal(108f, graph.m_s2dArcGraph[2].arcDegrees, 3);
		// With four arcs, the third push fills arcs 1 to 3 and reports full.
		Assert.True(graph.PushValue());
		Assert.True(graph.pushFull);
		Assert.True(graph.m_s2dArcGraph[3].gameObject.activeSelf);

		graph.ResetGraph(1);
		Assert.False(graph.pushFull);
		Assert.True(graph.m_s2dArcGraph[0].gameObject.activeSelf);
		Assert.False(graph.m_s2dArcGraph[1].gameObject.activeSelf);
		Assert.Equal(0f, graph.m_s2dArcGraph[3].arcDegrees);

		ViewArcGraph single = Graph(2);
		// Two arcs leave a single history slot, so the first push fills it even when no value has
		// been set.
		Assert.True(single.PushValue());
	}

	[Fact]
	public void BatteryPicksTheLevelSpriteAndShowsThePercentForEveryLevelButZero()
	{
		GameObject go = new GameObject("Battery");
		Control_Battery battery = go.AddComponent<Control_Battery>();
		battery.batteryText = go.AddComponent<Text>();
		battery.batteryImage = go.AddComponent<Image>();
		battery.batterySprite = new[] { new Sprite("battery_0"), new Sprite("battery_1"), new Sprite("battery_2"), new Sprite("battery_3") };
		battery.bleConnectStateImage = go.AddComponent<Image>();
		battery.bleConnectstateSprite = new[] { new Sprite("ble_on"), new Sprite("ble_off") };

		battery.setBattery(57, 2);
		Assert.Equal("battery_2", battery.batteryImage.sprite.name);
		Assert.Equal("57 %", battery.batteryText.text);

		// Level 4 lies past the four sprites and falls back to battery_0 while still showing the
		// percent.
		battery.setBattery(90, 4);
		Assert.Equal("battery_0", battery.batteryImage.sprite.name);
		Assert.Equal("90 %", battery.batteryText.text);

		battery.setBattery(0, 0);
		Assert.Equal("battery_0", battery.batteryImage.sprite.name);
		Assert.Equal(string.Empty, battery.batteryText.text);

		// false selects the second connection sprite.
		battery.setBleConnectState(false);
		Assert.Equal("ble_off", battery.bleConnectStateImage.sprite.name);
	}
}
