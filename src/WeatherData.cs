/*
 * Serializable scene lighting settings: fog, ambient, sky, cloud colours and speeds, plus
 * lightmaps. The copy constructor builds new lightmap textures, then copies every other field
 * through SetValue.
 */
using UnityEngine;

[System.Serializable]
public class WeatherData
{
	public Color fog_color = Color.gray;
	public float linear_fog_start;
	public float linear_fog_end = 300;
	public Color ambient_light = Color.gray;
	/// <summary>
	/// Each hex byte divided by 255f gives a 0 to 1 channel, so 0x56 becomes about 0.337.
	/// </summary>
	public Color sky_color = new Color(0x56/255f,0x87/255f,0xd6/255f);
	public float starry_alpha = 0.5f;
	public Texture2D[] lightmaps;
	public Color cloud_color = Color.gray;
	public Vector4 cloud_speed = new Vector4(1.0f,0.0f,1.0f,0.0f);
	public Color sky_under_color = new Color(0x56/255f,0x87/255f,0xd6/255f);
	public Color cloud_under_color = Color.gray;
	public Vector4 cloud_under_speed = new Vector4(1.0f,0.0f,1.0f,0.0f);
	public Color prospect_color = new Color(0x56/255f,0x87/255f,0xd6/255f);
	
	public WeatherData(){
		
	}
	
	public WeatherData(WeatherData sources){
		// Lightmaps stay null when the source has none.
		if(sources.lightmaps != null && sources.lightmaps.Length > 0){
			lightmaps = new Texture2D[sources.lightmaps.Length];
			for(int i=0; i<lightmaps.Length; ++i){
				// Same size and format as the source, with no mipmaps and the linear flag set.
				lightmaps[i] = new Texture2D(sources.lightmaps[i].width,sources.lightmaps[i].height,sources.lightmaps[i].format,false,true);
				WeatherState.LerpTexture2D(lightmaps[i],lightmaps[i],sources.lightmaps[i],1.0f);
			}
		}
		SetValue(sources);
	}
	/// <summary>
	/// Lightmaps are not touched, so this instance keeps its own textures.
	/// </summary>
	public void SetValue(WeatherData sources){
		fog_color = sources.fog_color;
		linear_fog_start = sources.linear_fog_start;
		linear_fog_end = sources.linear_fog_end;
		ambient_light = sources.ambient_light;
		sky_color = sources.sky_color;
		starry_alpha = sources.starry_alpha;
		cloud_color = sources.cloud_color;
		cloud_speed = sources.cloud_speed;
		sky_under_color = sources.sky_under_color;
		cloud_under_color = sources.cloud_under_color;
		cloud_under_speed = sources.cloud_under_speed;
		prospect_color = sources.prospect_color;
	}
}
