/*
 * Loads two serialized config assets from Resources and answers queries on them. The constructor
 * sets the static Instance and loads both assets. Weapon rows are grouped by weaponid, one row per
 * upgrade level, and map rows are read by array index. The weapon-id queries reload the weapon
 * asset if it is null. The name lookup and the map queries do not reload; they rely on the
 * constructor's load.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataGet {
	public static GameDataGet Instance;
	public WeaponInfoConfigSheetSerializableSet weaponInfoSet;
	public MapInfoConfigSheetSerializableSet mapInfoSet;

	public GameDataGet()
	{
		Instance = this;
		InitWeaponInfo();
		InitMapInfo();
	}
	/// <summary>
	/// 获取二进制武器文件
	/// </summary>
	private void InitWeaponInfo()
	{
		if(weaponInfoSet==null)
		{
			// Resources.Load yields null when the asset is missing, and the as-cast yields null on
			// a type mismatch; a later call retries.
			weaponInfoSet = Resources.Load("WeaponInfoConfigSheetSerializableSet") as WeaponInfoConfigSheetSerializableSet;
		}
	}

	private void InitMapInfo()
	{
		if(mapInfoSet==null)
		{
			mapInfoSet = Resources.Load("MapInfoConfigSheetSerializableSet") as MapInfoConfigSheetSerializableSet;
		}
	}
	/// <summary>
	/// 获取武器数量
	/// </summary>
	/// <returns>The weapon count.</returns>
	public int GetWeaponCount()
	{
		// Counts consecutive ids starting at 0 in row order: ids 0,0,1,1,2 give 3, while ids 1,0
		// give 1, because a 1 is passed over while 0 is being sought.
		InitWeaponInfo();
		int num = 0;
		int weaponid = 0;
		for(int i=0;i<weaponInfoSet.WeaponInfoConfigs.Length;i++)
		{
			if(weaponInfoSet.WeaponInfoConfigs[i].weaponid==weaponid)
			{
				num++;
				weaponid++;
			}
		}
		return num;
	}
	/// <summary>
	/// 获取武器信息
	/// </summary>
	/// <returns>The weapon infos.</returns>
	/// <param name="weaponid">Weaponid.</param>
	public List<WeaponInfoConfigSheet> GetWeaponInfos(int weaponid)
	{
		InitWeaponInfo();
		// Collects every row with a matching id in file order; an unknown id gives an empty list.
		List<WeaponInfoConfigSheet> weaponInfoSheet = new List<WeaponInfoConfigSheet>();
		for(int i=0;i<weaponInfoSet.WeaponInfoConfigs.Length;i++)
		{
			if(weaponInfoSet.WeaponInfoConfigs[i].weaponid==weaponid)
			{
				weaponInfoSheet.Add(weaponInfoSet.WeaponInfoConfigs[i]);
			}
		}
		return weaponInfoSheet;
	}
	/// <summary>
	/// 获取武器数据
	/// </summary>
	/// <returns>The weapon data.</returns>
	/// <param name="weaponid">Weaponid.</param>
	public WeaponData GetWeaponData(int weaponid){
		WeaponData weaponData=new WeaponData();
		List<WeaponInfoConfigSheet> listWeaponSheet=GetWeaponInfos(weaponid);
		// The first row supplies name and prices, and level is the row count; an unknown id throws
		// here because the list is empty.
		weaponData.weaponPrice=listWeaponSheet[0].price;
		weaponData.level=listWeaponSheet.Count;
		weaponData.weaponName=listWeaponSheet[0].weaponname;
		weaponData.upmaxprice=listWeaponSheet[0].maxPrice;

		return weaponData;
	}

	/// <summary>
	/// 按武器名称获取武器数据
	/// </summary>
	/// <returns>The weapon data.</returns>
	/// <param name="weaponname">Weaponname.</param>
	public WeaponData GetWeaponData(string weaponname)
	{
		// Returns the first row with a matching name, filling only name and price, or null if none
		// matches.
		for(int i=0;i<weaponInfoSet.WeaponInfoConfigs.Length;i++)
		{
			if(weaponInfoSet.WeaponInfoConfigs[i].weaponname==weaponname)
			{
				WeaponData weaponData=new WeaponData();
				weaponData.weaponName=weaponInfoSet.WeaponInfoConfigs[i].weaponname;
				weaponData.weaponPrice=weaponInfoSet.WeaponInfoConfigs[i].price;
				return weaponData;
			}
		}
		return null;
	}

	/// <summary>
	/// 武器伤害加成
	/// </summary>
	/// <returns>The weapon info damage.</returns>
	/// <param name="weaponid">Weaponid.</param>
	/// <param name="level">Level.</param>
	public UpData GetWeaponInfoDamage(int weaponid, int level)
	{
		UpData upDamage = new UpData();
		List<WeaponInfoConfigSheet> weaponInfoSheet = GetWeaponInfos(weaponid);
		// Levels past the last row are clamped: with 3 rows, level 5 reads row 2. In each array,
		// element 0 is the price and element 1 is the value.
		if(level<weaponInfoSheet.Count)
		{
			upDamage.price= weaponInfoSheet[level].damage[0];
		    upDamage.theValue= weaponInfoSheet[level].damage[1];


		}else
		{
			upDamage.price= weaponInfoSheet[weaponInfoSheet.Count-1].damage[0];
			upDamage.theValue= weaponInfoSheet[weaponInfoSheet.Count-1].damage[1];
		}
		return upDamage;

	}
	/// <summary>
	/// 武器射速加成
	/// </summary>
	/// <returns>The weapon info fire rate.</returns>
	/// <param name="weaponid">Weaponid.</param>
	/// <param name="level">Level.</param>
	public UpData GetWeaponInfoFireRate(int weaponid,int level)
	{
		UpData upfirerate = new UpData();
		List<WeaponInfoConfigSheet> listWeaponInfo=GetWeaponInfos(weaponid);
		if(level<listWeaponInfo.Count)
		{
			// The price is stored as a float and truncated toward zero by the int cast.
			upfirerate.price=(int)listWeaponInfo[level].fireRate[0];
			upfirerate.theValue=listWeaponInfo[level].fireRate[1];
		}else
		{
			upfirerate.price=(int)listWeaponInfo[listWeaponInfo.Count-1].fireRate[0];
			upfirerate.theValue=listWeaponInfo[listWeaponInfo.Count-1].fireRate[1];
		}
		return upfirerate;
	}
	/// <summary>
	/// 武器精度加成
	/// </summary>
	/// <returns>The weapon info accuracy.</returns>
	/// <param name="weaponid">Weaponid.</param>
	/// <param name="level">Level.</param>
	public UpData GetWeaponInfoAccuracy(int weaponid, int level)
	{
		UpData upaccuracy = new UpData();
		List<WeaponInfoConfigSheet> listWeaponInfo=GetWeaponInfos(weaponid);
		if(level<listWeaponInfo.Count)
		{
			upaccuracy.price=(int)listWeaponInfo[level].accuracy[0];
			upaccuracy.theValue=listWeaponInfo[level].accuracy[1];
		}else
		{
			upaccuracy.price=(int)listWeaponInfo[listWeaponInfo.Count-1].accuracy[0];
			upaccuracy.theValue=listWeaponInfo[listWeaponInfo.Count-1].accuracy[1];
		}
		return upaccuracy;
	}
	/// <summary>
	/// 武器弹药和弹匣加成
	/// </summary>
	/// <returns>The weapon info magazine size.</returns>
	/// <param name="weaponid">Weaponid.</param>
	/// <param name="level">Level.</param>
	public UpData GetWeaponInfoMagazineSize(int weaponid, int level)
	{
		// Same clamping as the other upgrade lookups, with the price read without a cast.
		UpData upmagazzinesize = new UpData();
		List<WeaponInfoConfigSheet> listWeaponInfo=GetWeaponInfos(weaponid);
		if(level<listWeaponInfo.Count)
		{
			upmagazzinesize.price=listWeaponInfo[level].magazineSize[0];
			upmagazzinesize.theValue=listWeaponInfo[level].magazineSize[1];
		}else
		{
			upmagazzinesize.price=listWeaponInfo[listWeaponInfo.Count-1].magazineSize[0];
			upmagazzinesize.theValue=listWeaponInfo[listWeaponInfo.Count-1].magazineSize[1];
		}
		return upmagazzinesize;
	}
	/// <summary>
	/// 的关卡场景总数
	/// </summary>
	/// <returns>The map list number.</returns>
	public int GetMapListNum()
	{
		// Number of map rows; this throws if the map asset failed to load.
		return mapInfoSet.MapInfoConfigs.Length;

	}
	/// <summary>
	/// 关卡获得数据
	/// </summary>
	/// <returns>The map info by I.</returns>
	/// <param name="id">Identifier.</param>
	public MapData GetMapInfoByID(int id)
	{
		MapData mapData =new MapData();
		// id is used directly as an array index, so it must be in [0, GetMapListNum()).
		MapInfoConfigSheet mapInfoSheet =mapInfoSet.MapInfoConfigs[id];
		mapData.id=id;
		mapData.sceneID=mapInfoSheet.sceneid;
		mapData.passTime=mapInfoSheet.passTime;
		mapData.killTarget=mapInfoSheet.killTarget;
		mapData.reward=mapInfoSheet.reward;
		mapData.passTimeTarget=mapInfoSheet.passTimeTarget;
		mapData.headShootTarget=mapInfoSheet.headShootTarget;
		mapData.LevelId=mapInfoSheet.levelid;
		mapData.mode=mapInfoSheet.mode;

		return mapData;
	}	


}
/// <summary>
/// Summary of one weapon; level holds the number of upgrade rows, not a current level.
/// </summary>
public class WeaponData
{
	public string weaponName;
	public int weaponPrice;
	public int level;         
	public int upmaxprice;  

}
/// <summary>
/// One upgrade step, holding its price and the value it grants.
/// </summary>
public class UpData
{
	public int price;
	public float theValue;
	
}
/// <summary>
/// Copy of one map row; reward holds the two bounds later used for the random base reward.
/// </summary>
public class MapData
{
	public int id;
	public int sceneID;
	public int passTime;
	public int killTarget;
	public int passTimeTarget;
	public int headShootTarget;
	public int LevelId;
	public int[] reward;
	public GameMode mode;

}
