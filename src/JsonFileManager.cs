/// <summary>
/// Loads skill data from JSON and prunes it. LoadSkillFromJson tries the asset name with ".json"
/// appended, then the bare name, and returns without any callback if neither exists; otherwise it
/// reads the file under the "sk/" folder, populates a new Skill through Jss with the four custom
/// converters, and passes it to OnAssetLoad, or passes an IO or JSON error message to
/// OnAssetLoadFailed. CheckSkillData drops bullet suits without emitters, after clearing failing
/// nested extra suits, and effects with a null or empty asset. It then numbers actions, bullets and
/// emitters in traversal order, each counter starting at 1 across the whole skill.
/// </summary>
public static class JsonFileManager
{
  public static readonly Newtonsoft.Json.JsonConverter[] jsonconverts = {
    new Vector3Converter(), new StringConverter(), new ColorConverter(), new ElemShiftConverter()
  };

  public static Newtonsoft.Json.JsonSerializerSettings Jss = new Newtonsoft.Json.JsonSerializerSettings() { Converters = jsonconverts };

  public static void GenSkillID(Skill skill)
  {
    int action_counter = 1;
    int bullet_counter = 1;
    int emiter_counter = 1;
    for(int i = 0; i < skill.actions.Count; i++)
    {
      GenActionID(skill.actions[i], ref action_counter, ref bullet_counter, ref emiter_counter);
    }
  }

  public static void GenActionID(Action action, ref int action_counter, ref int bullet_counter, ref int emiter_counter)
  {
    action.baseid = action_counter++;
    for(int i = 0; i < action.bullet_suits.Count; i++)
    {
      GenBulletID(action.bullet_suits[i], ref bullet_counter, ref emiter_counter);
    }
  }

  public static void GenBulletID(BulletSuit bullet_suit, ref int bullet_counter, ref int emiter_counter)
  {
    if(bullet_suit.bullet == null){return;}
    bullet_suit.bullet.baseid = bullet_counter++;
    for(int i = 0; i < bullet_suit.emiters.Count; i++)
    {
      GenEmiterID(bullet_suit.emiters[i], ref emiter_counter);
    }
  }

  public static void GenEmiterID(Emiter emiter, ref int counter){emiter.baseid = counter++;}
  
  public static bool CheckBullet(BulletSuit bullet_suit)
  {
    if(bullet_suit == null){return false;}

    if(bullet_suit.bullet != null)
    {
      if(!CheckBullet(bullet_suit.bullet.extra_bullet_suit))
      {
        bullet_suit.bullet.extra_bullet_suit = null;
      }
    }

    return bullet_suit.emiters.Count > 0;
  }

  public static bool CheckVisualEffect(VisualEffect visual_effect)
  {
		if (visual_effect == null || visual_effect.asset == null || visual_effect.asset.Length < 1)
    {    
      return false;
    }

    return true;
  }

  public static void CheckSkillData(Skill skill)
  {
    for(int i = 0; i < skill.actions.Count; i++)
    {
      for(int j = 0; j < skill.actions[i].bullet_suits.Count; j++)
      {
        if(!CheckBullet(skill.actions[i].bullet_suits[j]))
        {
          skill.actions[i].bullet_suits[j] = null;
        }
      }
      skill.actions[i].bullet_suits.RemoveAll(item => item == null);

      for(int j = 0; j < skill.actions[i].vfx.Count; j++)
      {
        if(!CheckVisualEffect(skill.actions[i].vfx[j]))
        {
          skill.actions[i].vfx[j] = null;
        }
      }
      skill.actions[i].vfx.RemoveAll(item => item == null);
    }

    GenSkillID(skill);
  }

  public static void LoadSkillFromJson(SkillRequest load_req)
  {
	string file_name = load_req.AssetName + ".json";
	
	if (!AssetManager.Instance.HasFile(file_name))
	{
		file_name = load_req.AssetName;
		if (!AssetManager.Instance.HasFile(file_name))
		{
			return;
		}
	}
	
    load_req.FullPath = Resource.S_DIR + "sk/" + file_name;
    try
    {
		string json_text = System.IO.File.ReadAllText(load_req.FullPath);
		Skill skill = UnityEngine.ScriptableObject.CreateInstance<Skill>();
		Newtonsoft.Json.JsonConvert.PopulateObject(json_text, skill, Jss);
    
		load_req.OnAssetLoad(new Asset(){asset_name = load_req.AssetName, main_asset = skill});
    }
    catch(System.IO.IOException e)
    {
        load_req.OnAssetLoadFailed(e.Message);
    }
    catch(Newtonsoft.Json.JsonException e)
    {
        load_req.OnAssetLoadFailed(e.Message);
    }
  }
}
