/*
 * Caches challenge rows parsed from a CSV text asset in a static dictionary keyed by 1-based row
 * id. Init loads rows 1 through count only while the cache is empty, so later calls with another
 * asset or count change nothing; it must run before GetById. Columns 1 to 4 of each row are parsed
 * as integers into Type, Value1, Value2 and Reward.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ChallengeSheet
{
    public class ChallengeData
    {
        public int Type;
		public int Value1;
		public int Value2;
		public int Reward;		
    }

    private static readonly Dictionary<int, ChallengeData> ChallengeDatas = new Dictionary<int, ChallengeData>();
    public static void Init(TextAsset challengeAsset, int count)
    {
        if(ChallengeDatas.Count == 0)
        {
            Util.CsvLoader challengeCsv = new Util.CsvLoader(challengeAsset);
            for(int i = 1; i <= count; i++)
            {
                Load(i, challengeCsv);
            }
        }
    }

    public static ChallengeData GetById(int id)
    {
        // Ids above the number of loaded rows give null instead of a lookup.
        if(id > ChallengeDatas.Count)
        {
            return null;
        }
        return ChallengeDatas[id];
    }
    

    private static void Load(int id, Util.CsvLoader challengeCsv)
    {
        int type = int.Parse(challengeCsv.GetDataByRowAndCol(id, 1));
        int para1 = int.Parse(challengeCsv.GetDataByRowAndCol(id, 2));
        int para2 = int.Parse(challengeCsv.GetDataByRowAndCol(id, 3));
        int reward = int.Parse(challengeCsv.GetDataByRowAndCol(id, 4));
        
        
        ChallengeData data = new ChallengeData
        {
            Type = type,
			Value1 = para1,
			Value2 = para2,
			Reward = reward
            
        };
        ChallengeDatas.Add(id, data);
    }
}
