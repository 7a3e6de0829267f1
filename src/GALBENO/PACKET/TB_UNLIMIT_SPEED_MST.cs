/*
 * Defines two holders whose SetData packs a start value and 21 suffixed doubles into a 22-slot
 * times array, so callers can read them by position instead of by name. Both classes fill the
 * array in the same order. SetData must run after the properties are assigned, because times holds
 * only zeros before then.
 */
using Ionic.Zip;

namespace GALBENO.PACKET
{
	public class MTB_UNLIMIT_SPEED_MST
	{
		public MTB_UNLIMIT_SPEED_MST()
		{

		}

		//version            
		public int version{get;set;}

		// `speed_umode_idx`   
		public int speed_umode_idx{get;set;}

		// `speed_umode_league`
		public int speed_umode_league{get;set;}

		// `speed_umode_start`

		public int speed_umode_start{get;set;}

		/// <summary>
		/// Suffixes rise by 30 from 0 to 600, giving 21 properties, and SetData copies them to
		/// times[1] through times[21].
		/// </summary>
		public double speed_0{get;set;}
		public double speed_30{get;set;}
		public double speed_60{get;set;}
		public double speed_90{get;set;}
		public double speed_120{get;set;}
		public double speed_150{get;set;}
		public double speed_180{get;set;}
		public double speed_210{get;set;}
		public double speed_240{get;set;}
		public double speed_270{get;set;}
		public double speed_300{get;set;}
		public double speed_330{get;set;}
		public double speed_360{get;set;}
		public double speed_390{get;set;}
		public double speed_420{get;set;}
		public double speed_450{get;set;}
		public double speed_480{get;set;}
		public double speed_510{get;set;}
		public double speed_540{get;set;}
		public double speed_570{get;set;}
		public double speed_600{get;set;}


		/// <summary>
		/// The array has 22 slots, one for speed_umode_start plus one per speed_ property. Reading
		/// it before SetData yields 0.0 in every slot.
		/// </summary>
		public double[] times= new double[22];

		/// <summary>
		/// Each call overwrites every slot, so repeating it gives the same array while the
		/// properties are unchanged. Slot k, for k from 1 to 21, holds the speed_ property with
		/// suffix 30·(k−1): for k=5 that is 30·4=120, so times[5] is speed_120.
		/// </summary>
		public void SetData()
		{
			// speed_umode_start is an int, and converting it to double here is exact.
			times[0] = speed_umode_start;
			times[1] = speed_0;
			times[2] = speed_30;
			times[3] = speed_60;
			times[4] = speed_90;
			times[5] = speed_120;
			times[6] = speed_150;
			times[7] = speed_180;
			times[8] = speed_210;
			times[9] = speed_240;
			times[10] = speed_270;
			times[11] = speed_300;
			times[12] = speed_330;
			times[13] = speed_360;
			times[14] = speed_390;
			times[15] = speed_420;
			times[16] = speed_450;
			times[17] = speed_480;
			times[18] = speed_510;
			times[19] = speed_540;
			times[20] = speed_570;
			times[21] = speed_600;
		}

	}

	public class MTB_UNLIMIT_MAP_MST
	{
		public MTB_UNLIMIT_MAP_MST()
		{
			
		}

		//version            
		public int version{get;set;}

		// umode_map_idx
		public int umode_map_idx{get;set;}

		// umap_league
		public int umap_league{get;set;}

		// umap_name
		public int umap_name{get;set;}


		// umap_theme
		public int umap_theme{get;set;}

		// umap_fever
		public int umap_fever{get;set;}




		/// <summary>
		/// map_start is an int, and it lands in times[0] as a double, like speed_umode_start above.
		/// </summary>
		public int map_start{get;set;}

		public double map_0{get;set;}
		public double map_30{get;set;}
		public double map_60{get;set;}
		public double map_90{get;set;}
		public double map_120{get;set;}
		public double map_150{get;set;}
		public double map_180{get;set;}
		public double map_210{get;set;}
		public double map_240{get;set;}
		public double map_270{get;set;}
		public double map_300{get;set;}
		public double map_330{get;set;}
		public double map_360{get;set;}
		public double map_390{get;set;}
		public double map_420{get;set;}
		public double map_450{get;set;}
		public double map_480{get;set;}
		public double map_510{get;set;}
		public double map_540{get;set;}
		public double map_570{get;set;}
		public double map_600{get;set;}
		
		
		public double[] times= new double[22];
		
		/// <summary>
		/// Uses the same layout as MTB_UNLIMIT_SPEED_MST.SetData: times[0] is map_start, and
		/// times[21] is map_600, since 30·(21−1)=600.
		/// </summary>
		public void SetData()
		{
			times[0] = map_start;
			times[1] = map_0;
			times[2] = map_30;
			times[3] = map_60;
			times[4] = map_90;
			times[5] = map_120;
			times[6] = map_150;
			times[7] = map_180;
			times[8] = map_210;
			times[9] = map_240;
			times[10] = map_270;
			times[11] = map_300;
			times[12] = map_330;
			times[13] = map_360;
			times[14] = map_390;
			times[15] = map_420;
			times[16] = map_450;
			times[17] = map_480;
			times[18] = map_510;
			times[19] = map_540;
			times[20] = map_570;
			times[21] = map_600;
		}
	}
}
