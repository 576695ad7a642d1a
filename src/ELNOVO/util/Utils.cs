/*
 * Static helpers used across the game: inclusive random draws, an in-place shuffle, a 2D array
 * resize, a save path chosen per platform, and string formatting for names, clock times and large
 * numbers with letter suffixes. The big-number formatters find the highest power-of-ten tier the
 * value reaches, then print the whole part, two truncated fraction digits and that tier's suffix;
 * formatNumberBI builds its powers with pow10. The prefab loaders instantiate from a fixed
 * Resources folder, then set parent, scale and position. Deriving from MonoBehaviour lets the
 * static loaders call Instantiate unqualified; no state is kept, so calls need no order.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using ELNOVO.Global;

namespace ELNOVO.util{
	/// <summary>
	/// 유틸리티 클래스 - 자주 쓰는 함수 모음
	/// </summary>
	public class Utils : MonoBehaviour {
		
		// int형 난수
		public static int RandomRange(int _min, int _max){
			// Equal bounds return at once with no draw; the result for _min == _max is always _min.
			if(_min == _max){
				return _min;
			}
			// The int overload of Random.Range excludes its upper bound, so adding one makes _max
			// reachable: (1, 6) draws from 1 to 6.
			return UnityEngine.Random.Range (_min, _max + 1);	
		}
		// float 형 난수
		public static float RandomRange(float _min, float _max){
			if(_min == _max){
				return _min;
			}
			// The float overload of Random.Range already includes its upper bound, so no
			// adjustment is made.
			return UnityEngine.Random.Range (_min, _max);	
		}
		// list 셔플
		public static void Shuffle<T>(IList<T> _list){
			// Fisher–Yates from the back: n counts the slots not yet fixed, and lists of zero or
			// one item skip the loop unchanged.
			int n = _list.Count;
			
			System.Random rnd = new System.Random();
			while (n > 1){
				// Next(0, n) already lies in 0..n-1, so the modulo changes nothing; after n-- the
				// picked item is swapped into slot n, which is then final.
				int k = (rnd.Next(0, n) % n); 
				n--;
				
				T value = _list[k];
				_list[k] = _list[n];
				_list[n] = value;
			}
		}
		
		// 2차원 배열 크기 변경
		public static T[,] ResizeArray<T> (T[,] original, int rows, int cols)
		{
			// Cells outside the overlap keep default(T): shrinking 3x4 to 2x5 copies the 2x4
			// overlap and leaves column 4 at the default.
			var newArray = new T[rows,cols];
			int minRows = Math.Min (rows, original.GetLength (0));
			int minCols = Math.Min (cols, original.GetLength (1));
			
			for (int i = 0; i < minRows; i++)
				for (int j = 0; j < minCols; j++)
					newArray [i, j] = original [i, j];
			
			return newArray;
		}
		
		// 저장 경로 값 불러오기
		public static string GetFilePath (string filename)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// Drops the last five characters of dataPath, then its last segment, and appends
				// Documents: "/a/b/App.app/Data" becomes "/a/b/App.app", then "/a/b", giving
				// "/a/b/Documents/filename".
				string path = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
                path = path.Substring(0, path.LastIndexOf('/'));
				return Path.Combine (Path.Combine(path, "Documents"), filename);
			}
			else if (Application.platform == RuntimePlatform.Android){
				// Uses the parent folder of persistentDataPath: "/x/y/files" gives
				// "/x/y/filename".
				string path = Application.persistentDataPath.Substring(0, Application.persistentDataPath.LastIndexOf('/'));
				return Path.Combine(path, filename);
			}
			else{
				// On every other platform the file sits in persistentDataPath.
				return Path.Combine(Application.persistentDataPath, filename);
			}
		}
		
		// 이름 글자수 설정
		public static string formatName(string name, int cipher)
		{
		    string str = null;
		    // Only names longer than cipher are cut: "Spinner" with cipher 4 gives "Spin..", while
		    // a name of exactly cipher characters comes back unchanged.
		    if (name.Length > cipher)
		    {
		        str = name.Substring(0, cipher) + "..";
		    }
		    else
		    {
		        str = name;
		    }
		
		    return str;
		}
		
		// 숫자를 콤마찍힌 문자열로 변환(랭킹)
		public static string formatNumber(float num)
		{
			// N groups thousands and keeps two decimals per the current culture, e.g. 1234.5 gives
			// "1,234.50" under an English culture.
			return string.Format("{0:N}", num);
		}
		
		public static string formatNumber2(float num)
		{
			// n0 groups thousands and rounds to a whole number: 1234.7 gives "1,235".
			return string.Format("{0:n0}", num);
		}
		
		public static ulong exchangeNum(ulong num)
		{
			return num / 1000000000000000;
		}
		
		// 숫자를 문자열 변환(코인)
		public static string formatNumberBI(T_BigInteger num){
			string strNum = string.Empty;
			// Each test rebuilds its power through pow10 and the first tier reached wins; (num %
			// 10^k) / 10^(k-2) yields two truncated fraction digits, left-padded so 5 prints as
			// "05". Worked: 1,239,999 reaches 10^6, whole part 1, fraction 239,999 / 10^4 = 23,
			// giving "1.23M".
			if (num >= pow10(63))
			{
				strNum = (num / pow10(63)) + "." + (num % pow10(63) / pow10(61)).ToString().PadLeft(2, '0') +"V";
			}
			else if (num >= pow10(60))
			{
				strNum = (num / pow10(60)) + "." + (num % pow10(60) / pow10(58)).ToString().PadLeft(2, '0') +"N";
			}
			else if (num >= pow10(57))
			{
				strNum = (num / pow10(57)) + "." + (num % pow10(57) / pow10(55)).ToString().PadLeft(2, '0') +"O";
			}
			else if (num >= pow10(54))
			{
				strNum = (num / pow10(54)) + "." + (num % pow10(54) / pow10(52)).ToString().PadLeft(2, '0') +"S2";
			}
			else if (num >= pow10(51))
			{
				strNum = (num / pow10(51)) + "." + (num % pow10(51) / pow10(49)).ToString().PadLeft(2, '0') +"s2";
			}
			else if (num >= pow10(48))
			{
				strNum = (num / pow10(48)) + "." + (num % pow10(48) / pow10(46)).ToString().PadLeft(2, '0') +"Q2";
			}
			else if (num >= pow10(45))
			{
				strNum = (num / pow10(45)) + "." + (num % pow10(45) / pow10(43)).ToString().PadLeft(2, '0') +"q2";
			}
			else if (num >= pow10(42))
			{
				strNum = (num / pow10(42)) + "." + (num % pow10(42) / pow10(40)).ToString().PadLeft(2, '0') +"T";
			}
			else if (num >= pow10(39))
			{
				strNum = (num / pow10(39)) + "." + (num % pow10(39) / pow10(37)).ToString().PadLeft(2, '0') +"D";
			}
			else if (num >= pow10(36))
			{
				strNum = (num / pow10(36)) + "." + (num % pow10(36) / pow10(34)).ToString().PadLeft(2, '0') +"U";
			}
			else if (num >= pow10(33))
			{
				strNum = (num / pow10(33)) + "." + (num % pow10(33) / pow10(31)).ToString().PadLeft(2, '0') +"d";
			}
			else if (num >= pow10(30))
			{
				strNum = (num / pow10(30)) + "." + (num % pow10(30) / pow10(28)).ToString().PadLeft(2, '0') +"N";
			}
			else if (num >= pow10(27))
			{
				strNum = (num / pow10(27)) + "." + (num % pow10(27) / pow10(25)).ToString().PadLeft(2, '0') +"o";
			}
			else if (num >= pow10(24))
			{
				strNum = (num / pow10(24)) + "." + (num % pow10(24) / pow10(22)).ToString().PadLeft(2, '0') +"S";
			}
			else if (num >= pow10(21))
			{
				strNum = (num / pow10(21)) + "." + (num % pow10(21) / pow10(19)).ToString().PadLeft(2, '0') +"s";
			}
			else if (num >= pow10(18))
			{
				strNum = (num / pow10(18)) + "." + (num % pow10(18) / pow10(16)).ToString().PadLeft(2, '0') +"Q";
			}
			else if (num >= pow10(15))
			{
				strNum = (num / pow10(15)) + "." + (num % pow10(15) / pow10(13)).ToString().PadLeft(2, '0') +"q";
			}
			else if (num >= pow10(12))
			{
				strNum = (num / pow10(12)) + "." + (num % pow10(12) / pow10(10)).ToString().PadLeft(2, '0') +"T";
			}
			else if (num >= pow10(9))
			{
				strNum = (num / pow10(9)) + "." + (num % pow10(9) / pow10(7)).ToString().PadLeft(2, '0') +"B";
			}
			else if (num >= pow10(6))
			{
				strNum = (num / pow10(6)) + "." + (num % pow10(6) / pow10(4)).ToString().PadLeft(2, '0') +"M";
			}
			else if (num >= pow10(3))
			{
				// The thousands tier divides the remainder by 10 directly: 12,345 gives 12 and 345
				// / 10 = 34, so "12.34k".
				strNum = (num / pow10(3)) + "." + (num % pow10(3) / 10).ToString().PadLeft(2, '0') +"k";
			}
			else
			{
				strNum = num.ToString();
			}
			
			return strNum;
		}
		// 문자열 변환 처리 시 숫자에 곱할 숫자
		public static T_BigInteger pow10(int n){
			// Starts at 10 and multiplies n-1 more times, so pow10(3) = 1000; for n of 1 or less
			// the loop never runs and the result is 10.
			T_BigInteger returnNum = new T_BigInteger(10);
			for(int i = 0; i < (n - 1); i++){
				returnNum *= 10;
			}
			
			return returnNum;
		}
		// 문자열 변환 시 pow
		public static T_BigInteger pow(T_BigInteger val, int n){
			// Same scheme with base val: pow(val, 3) is val cubed, and n of 1 or less returns a
			// value built from val itself.
			T_BigInteger returnNum = new T_BigInteger(val);
			for(int i = 0; i < (n - 1); i++){
				returnNum *= val;
			}
			
			return returnNum;
		}
		
		// 숫자를 문자열 변환(코인)
		public static string formatNumber3(ulong num)
		{
			string strNum;
			// Each tier's quotient stays under 1000, since larger values fall into the tier above,
			// and a ulong's top tier never exceeds 18. Worked: 2,345,678,901 sits in the 10^9
			// tier, whole 2, fraction 345,678,901 / 10^7 = 34, giving "2.34B".
			if (num >= 1000000000000000000)
			{
				// The fraction keeps its two digits: 1,050,000 gives "1.05M".
				strNum = formatNumber2(num / 1000000000000000000) +"."+ (num % 1000000000000000000 / 10000000000000000).ToString("00") +"Q";
			}
			else if (num >= 1000000000000000)
			{
				strNum = formatNumber2(num / 1000000000000000) +"."+ (num % 1000000000000000 / 10000000000000).ToString("00") +"q";
			}
			else if (num >= 1000000000000)
			{
				strNum = formatNumber2(num / 1000000000000) +"."+ (num % 1000000000000 / 10000000000).ToString("00") +"T";
			}
			else if (num >= 1000000000)
			{
				strNum = formatNumber2(num / 1000000000) +"."+ (num % 1000000000 / 10000000).ToString("00") +"B";
			}
			else if (num >= 1000000)
			{
				strNum = formatNumber2(num / 1000000) +"."+ (num % 1000000 / 10000).ToString("00") +"M";
			}
			else if (num >= 1000)
			{
				strNum = formatNumber2(num / 1000) +"."+ (num % 1000 / 10).ToString("00") +"k";
			}
			else
			{
				strNum = formatNumber2(num);
			}

			return strNum;
		}
		// 숫자를 문자열 변환(코인)
		public static string formatNumber6(ulong num)
		{
			string strNum;
			// Same tiers and arithmetic as formatNumber3 with another suffix set: 1,500 gives
			// "1.50Q".
			if (num >= 1000000000000000000)
			{
				strNum = formatNumber2(num / 1000000000000000000) +"."+ (num % 1000000000000000000 / 10000000000000000).ToString("00") +"D";
			}
			else if (num >= 1000000000000000)
			{
				strNum = formatNumber2(num / 1000000000000000) +"."+ (num % 1000000000000000 / 10000000000000).ToString("00") +"N";
			}
			else if (num >= 1000000000000)
			{
				strNum = formatNumber2(num / 1000000000000) +"."+ (num % 1000000000000 / 10000000000).ToString("00") +"O";
			}
			else if (num >= 1000000000)
			{
				strNum = formatNumber2(num / 1000000000) +"."+ (num % 1000000000 / 10000000).ToString("00") +"S";
			}
			else if (num >= 1000000)
			{
				strNum = formatNumber2(num / 1000000) +"."+ (num % 1000000 / 10000).ToString("00") +"s";
			}
			else if (num >= 1000)
			{
				strNum = formatNumber2(num / 1000) +"."+ (num % 1000 / 10).ToString("00") +"Q";
			}
			else
			{
				// Unlike formatNumber3, values under 1000 also get a suffix: 5 gives "5q".
				strNum = formatNumber2(num) +"q";
			}
			
			return strNum;
		}
		
		public static string formatNumber4(float num)
		{
			// Pads to at least two integer digits and drops the fraction by rounding: 7 gives
			// "07", 123 stays "123".
			return string.Format("{0:00}", num);
		}
		
		public static string formatNumber5(float num)
		{
			return string.Format("{0:000}", num);
		}
	
		// 초 값을 분:초로 반환
		public static string formatTimeMS(int sec)
		{
			// Minutes are not wrapped at 60: 3725 seconds gives "62:05".
			string min = string.Format("{0:D2}",sec/60);
			string s = string.Format("{0:D2}",sec%60);
		    return min + ":" + s;
		}
		
		// 초 값을 시간:분:초로 반환
		public static string formatTimeHMS(int sec)
		{
			// Hours are not wrapped at 24: 3725 seconds gives "01:02:05".
			string h = string.Format("{0:D2}",sec/3600);
			string m = string.Format("{0:D2}",(sec%3600)/60);
			string s = string.Format("{0:D2}",sec%60);
		    return h + ":" + m + ":" + s;
		}
		
		public static string format4(int val){
			return string.Format("{0:D4}",val);
		}
		
		// 초 값을 시간:분:초로 분리(시간)
		public static string getHour(int sec)
		{
			int hor = sec/3600;
			string time = null;
			// hor / 10 is 0 for 0 to 9, so single digits get a leading zero: 3725 seconds gives
			// "01".
			if(hor/10 == 0){
				time = "0" + hor.ToString();
			}
			else{
				time = hor.ToString();
			}
		    return time;
		}
		
		// 초 값을 시간:분:초로 분리(분)
		public static string getMin(int sec)
		{
			int min = (sec%3600)/60;
			string time = null;
			if(min/10 == 0){
				time = "0" + min.ToString();
			}
			else{
				time = min.ToString();
			}
		    return time;
		}
		
		// 초 값을 시간:분:초로 분리(초)
		public static string getSec(int sec)
		{
			int s = sec%60;
			string time = null;
			if(s/10 == 0){
				time = "0" + s.ToString();
			}
			else{
				time = s.ToString();
			}
		    return time;
		}
		
		// 해당 프리팹 로드
		public static GameObject LoadPrefab(string objName){
			// Resources.Load returns null when no prefab exists at "Prefabs/" + objName, and
			// Instantiate then throws, so the name must match an asset in a Resources folder.
			return (GameObject) Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject)));
		}
		
		public static GameObject LoadPrefab(string objName, Vector3 v){
			GameObject returnObj = (GameObject) Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject)));
			returnObj.transform.position = v;
			return returnObj;
		}
		
		public static GameObject LoadPrefab(string parentName, string objName, Vector3 v){
			GameObject returnObj = (GameObject) Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject)));
			// GameObject.Find only finds an active object of that name; when none is found,
			// reading .transform throws.
			returnObj.transform.SetParent(GameObject.Find(parentName).transform);
			// SetParent keeps world scale by default, so local scale is reset to 1 afterwards; v
			// stays a world-space position here.
			returnObj.transform.localScale = new Vector3(1, 1, 1);
			returnObj.transform.position = v;
			return returnObj;
		}
		
		public static GameObject LoadPrefab(GameObject parent, string objName, Vector3 v){
			GameObject returnObj = (GameObject) Instantiate(Resources.Load("Prefabs/" + objName, typeof(GameObject)));
			returnObj.transform.SetParent(parent.transform);
			returnObj.transform.localScale = new Vector3(1, 1, 1);
			// Unlike the name-based overload, v is applied in the parent's local space.
			returnObj.transform.localPosition = v;
			return returnObj;
		}
		
		// 해당 팝업 프리팹 로드
		public static GameObject LoadPopupPrefab(GameObject parent, string objName){
			GameObject returnObj = (GameObject) Instantiate(Resources.Load("Prefabs/Popup/" + objName, typeof(GameObject)));
			returnObj.transform.SetParent(parent.transform);
			// Popups start at DEFINE.POPUP_SCALE_MIN scale at DEFINE.POPUP_STARTPOS, relative to
			// the parent.
			returnObj.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN);
			returnObj.transform.localPosition = DEFINE.POPUP_STARTPOS;
			return returnObj;
		}
		
		// 해당 슬라이드 프리팹 로드
		public static GameObject LoadSlidePrefab(GameObject parent, string objName){
			GameObject returnObj = (GameObject) Instantiate(Resources.Load("Prefabs/Slide/" + objName, typeof(GameObject)));
			returnObj.transform.SetParent(parent.transform);
			returnObj.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN);
			// Shares the popup start scale but takes DEFINE.STARTPOS as its local position.
			returnObj.transform.localPosition = DEFINE.STARTPOS;
			return returnObj;
		}
	}
}
