using UnityEngine;

/// <summary>
/// 技能冷却遮罩: the cooldown of a skill or medicine button. The button icon is drawn with
/// MarkMaterial, whose _Progress (1 just used, 0 ready) masks the part still cooling.
/// </summary>
public class SkillMark
{
	private float fColdTime;
	private float fStartTime;
	private bool isEnforceCold;
	private Material markMaterial;

	public SkillMark(float fColdTime)
	{
		markMaterial = new Material(Shader.Find("TalraLia/UI Effect/SkillMark"));
		SetMarkColor(new Color(0f, 0f, 0f, 0.6f));
		SetColdTime(fColdTime);
	}

	public Material MarkMaterial
	{
		get { return markMaterial; }
	}

	//冷却中
	public bool ColdDown
	{
		get { return isEnforceCold || Time.time - fStartTime < fColdTime; }
	}

	//starts a cooldown of the given seconds from now; 0 ends it
	public void SetColdTime(float fColdTime)
	{
		this.fColdTime = fColdTime;
		fStartTime = Time.time;
		Update();
	}

	//holds the button cold until released, whatever the time
	public void EnforceCold(bool isCold)
	{
		isEnforceCold = isCold;
		Update();
	}

	public void SetMarkColor(Color color)
	{
		markMaterial.color = color;
	}

	public void Update()
	{
		float progress = 0f;
		if (isEnforceCold)
		{
			progress = 1f;
		}
		else if (fColdTime > 0f)
		{
			progress = Mathf.Clamp01(1f - (Time.time - fStartTime) / fColdTime);
		}
		markMaterial.SetFloat("_Progress", progress);
	}
}
