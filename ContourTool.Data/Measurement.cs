/*
 * Converts between latitude/longitude in degrees and plane coordinates in metres, and between the
 * Japanese and world datums. Two shared static properties steer it: CurrentSokuchikei picks the
 * ellipsoid from rf and a, and OriginDeg is the origin for the overloads that take none. deg2xy
 * and xy2deg each call CalcCoeff first, which rewrites the static series coefficients that MeridS
 * and the rest of that conversion then read, so those fields hold whatever the latest conversion
 * set. Points carry longitude in X and latitude in Y.
 */
using System;

namespace ContourTool.Data {
	public static class Measurement {
		#region Static プロパティ
		/// <summary>
		/// 座標変換を行う際の現在の測量系を取得、設定します。
		/// </summary>
		public static Sokuchikei CurrentSokuchikei { get; set; } = Sokuchikei.World;
		/// <summary>
		/// 座標変換を行う際の正規化中心を緯度経度で取得、設定します。
		/// </summary>
		public static PointD OriginDeg { get; set; } = GetPointDeg(139,44,28.8759,35,39,29.1572);
		#endregion

		#region Static メソッド
		/// <summary>
		/// Restores both properties to their initializer values; the origin literal appears here
		/// and in the OriginDeg initializer, so the two must change together.
		/// </summary>
		public static void Clear() {
			OriginDeg = GetPointDeg(139,44,28.8759,35,39,29.1572);
			CurrentSokuchikei = Sokuchikei.World;
		}
		/// <summary>
		/// 度の値を度分秒の値に変換します。
		/// </summary>
		/// <param name="deg">度単位の角度値</param>
		/// <returns>要素0:度　要素1:分　要素2:秒</returns>
		public static double[] GetPointDMS(double deg) {
			// Works in seconds and truncates toward zero; e.g. 35.5 gives 127800 s, then 35
			// degrees, 30 minutes, 0 seconds. Negative input makes all three parts negative: -35.5
			// gives -35, -30, 0.
			double dms = deg * 3600;//角度の秒単位に変換
			int dig_d = (int)(dms / 3600);
			dms -= dig_d * 3600;
			int dig_m = (int)(dms / 60);
			dms -= dig_m * 60;
			// Rounds to three decimals only for this test, so e.g. 59.9996 seconds carries into
			// the next minute and, at 60 minutes, into the next degree; otherwise the seconds are
			// returned unrounded.
			if(Math.Round(dms,3) >= 60) {
				//このままだと、秒が60:00.00になるので、切り上げる
				dms = 0;
				dig_m++;
				if(dig_m >= 60) {
					dig_m = 0;
					dig_d++;
				}
			}
			return new double[] { dig_d,dig_m,dms };
		}
		/// <summary>
		/// 度分秒の値をPointD構造体に変換します
		/// </summary>
		/// <param name="xDeg">X値の度単位</param>
		/// <param name="xMin">X値の分単位</param>
		/// <param name="xSec">X値の秒単位</param>
		/// <param name="yDeg">Y値の度単位</param>
		/// <param name="yMin">Y値の分単位</param>
		/// <param name="ySec">Y値の秒単位</param>
		public static PointD GetPointDeg(int xDeg,int xMin,double xSec,int yDeg,int yMin,double ySec) {
			// e.g. 139, 30, 0 for X and 35, 15, 36 for Y give (139.5, 35.26).
			return new PointD((double)xDeg + (double)xMin / 60 + xSec / 3600,(double)yDeg + (double)yMin / 60 + ySec / 3600);
		}
		/// <summary>
		/// 度分秒の値をPointD構造体に変換します
		/// </summary>
		/// <param name="xDD">X値の度単位</param>
		/// <param name="xMM">X値の分単位</param>
		/// <param name="xSS">X値の秒単位</param>
		/// <param name="yDD">Y値の度単位</param>
		/// <param name="yMM">Y値の分単位</param>
		/// <param name="ySS">Y値の秒単位</param>
		public static PointD GetPointDeg(string xDD,string xMM,string xSS,string yDD,string yMM,string ySS) {
			// Convert.ToInt32 turns a null part into 0 and throws FormatException on text that is
			// not a whole number, so fractional seconds are rejected.
			int xDeg = Convert.ToInt32(xDD);
			int xMin = Convert.ToInt32(xMM);
			int xSec = Convert.ToInt32(xSS);
			int yDeg = Convert.ToInt32(yDD);
			int yMin = Convert.ToInt32(yMM);
			int ySec = Convert.ToInt32(ySS);
			return GetPointDeg(xDeg,xMin,(double)xSec,yDeg,yMin,(double)ySec);
		}
		/// <summary>
		/// 度分秒を表す文字列からPointD構造体に変換します
		/// </summary>
		/// <param name="xDMS">X値の度分秒を表す文字列</param>
		/// <param name="yDMS">Y値の度分秒を表す文字列</param>
		public static PointD GetPointDeg(string xDMS,string yDMS) {
			// Fixed-width fields: X is three degree digits then two minute and two second digits,
			// Y two, two and two; e.g. 1393045 and 353000 give 139°30'45" and 35°30'00".
			// Characters past those widths are ignored, and shorter strings throw
			// ArgumentOutOfRangeException.
			string xDD = xDMS.Substring(0,3);
			string xMM = xDMS.Substring(3,2);
			string xSS = xDMS.Substring(5,2);
			string yDD = yDMS.Substring(0,2);
			string yMM = yDMS.Substring(2,2);
			string ySS = yDMS.Substring(4,2);
			return GetPointDeg(xDD,xMM,xSS,yDD,yMM,ySS);
		}
		/// <summary>
		/// 経緯度座標を平面直角座標に進歩測地系で変換
		/// </summary>
		/// <param name="aPointDeg">経緯度座標(度)</param>
		public static PointD deg2xy(PointD aPointDeg) {
			return deg2xy(aPointDeg,OriginDeg);
		}
		/// <summary>
		/// 度の経緯度をメートルに変換する
		/// </summary>
		/// <param name="aPointDeg">変換対象の度経緯度座標</param>
		public static double deg2dist(PointD aPointDeg) {
			// Straight-line distance in metres from OriginDeg in plane coordinates under
			// CurrentSokuchikei; the origin itself gives 0.
			PointD p1 = deg2xy(aPointDeg);
			return Math.Sqrt((p1.X * p1.X + p1.Y * p1.Y));
		}
		// 日本測地系と世界測地系間の座標を相互に変換する。
		//	   Xj = 経度(日本測地系)
		//	   Yj = 緯度(日本測地系)
		//	   Xw = 経度(世界測地系)
		//	   Yw = 緯度(世界測地系)
		/// <summary>
		/// 日本測地系の座標から世界測地系に変換する
		/// </summary>
		/// <param name="aPointDeg">日本測地系の度座標</param>
		public static PointD JapaneseToWorld(PointD aPointDeg) {
			double Xj = aPointDeg.X;
			double Yj = aPointDeg.Y;
			double Xw = 0;
			const double f1 = 1 / 299.152813;
			// ② 日本測地系から世界測地系に変換
			double r = Yj / 180 * Math.PI;
			double s = Xj / 180 * Math.PI;
			double t = f1 * (2 - f1);
			double u = 6377397.155 / Math.Sqrt(1 - t * Math.Sin(r) * Math.Sin(r));
			double v1 = u * Math.Cos(r) * Math.Cos(s);
			double w1 = u * Math.Cos(r) * Math.Sin(s);
			double x1 = u * (1 - t) * Math.Sin(r);
			const double f2 = 1 / 298.257222101;
			double x = v1 - 146.414;
			double y = w1 + 507.337;
			double z = x1 + 680.507;
			double z1 = x * x + y * y;
			double xy = Math.Sqrt(z1);
			double z2 = Math.Sqrt(z1 + z * z);
			double u1 = f2 * (2 - f2);
			double v = 1 - f2;
			double slat = Math.Atan(z / xy * (v + u1 * 6378137 / z2));
			double w = Math.Pow(Math.Sin(slat),3);
			double w2 = Math.Pow(Math.Cos(slat),3);
			Xw = Math.Atan((z * v + u1 * 6378137 * w) / (v * (xy - u1 * 6378137 * w2)));
			// Math.Atan(y/x) covers only -90° to 90°; adding π yields longitudes between 90° and
			// 270°, which matches points with negative x.
			double Xwe = Math.Atan(y / x) + Math.PI;
			// Xw holds the latitude; it becomes Y of the result, keeping the (longitude, latitude)
			// order of the input.
			Xw = Xw / Math.PI * 180;
			return new PointD(Xwe / Math.PI * 180,Xw);
		}
		/// <summary>
		/// 世界測地系の座標から日本測地系に変換する
		/// </summary>
		/// <param name="aPointDeg">世界測地系の度座標</param>
		public static PointD WorldToJapanese(PointD aPointDeg) {
			double Xw = aPointDeg.X,Yw = aPointDeg.Y;
			double Xj = 0,Yj = 0;
			//	 f1  = 日本測地系楕円体の扁平率
			const double f1 = 1 / 299.152813;
			//	 f2  = 世界測地系楕円体の扁平率
			const double f2 = 1 / 298.257222101;
			double r = Yw / 180 * Math.PI;
			double s = Xw / 180 * Math.PI;
			// ③ 世界測地系から日本測地系に変換
			double h = 0;
			// Two passes: the first works at height 0, the second adds h, the negated height of
			// the first pass's shifted point above the Japanese ellipsoid taken at the input
			// latitude.
			for(int i = 0 ; i < 2 ; i++) {
				double t = f2 * (2 - f2);
				double u = 6378137 / Math.Sqrt(1 - t * Math.Sin(r) * Math.Sin(r));
				double v1 = (u + h) * Math.Cos(r) * Math.Cos(s);
				double w1 = (u + h) * Math.Cos(r) * Math.Sin(s);
				double x1 = (u * (1 - t) + h) * Math.Sin(r);
				// The same offsets as JapaneseToWorld with opposite signs.
				const double Dx = 146.414;
				const double Dy = -507.337;
				const double Dz = -680.507;
				double x = v1 + Dx;
				double y = w1 + Dy;
				double z = x1 + Dz;
				double z1 = x * x + y * y;
				double xy = Math.Sqrt(z1);
				double z2 = Math.Sqrt(z1 + z * z);
				double u1 = f1 * (2 - f1);
				double p1 = 1 - f1;
				double slat = Math.Atan(z / xy * (p1 + u1 * 6377397.155 / z2));
				double u2 = Math.Pow(Math.Sin(slat),3);
				double u3 = Math.Pow(Math.Cos(slat),3);
				Yj = Math.Atan((z * p1 + u1 * 6377397.155 * u2) / (p1 * (xy - u1 * 6377397.155 * u3)));
				Xj = Math.Atan(y / x) + Math.PI;
				h = xy * Math.Cos(r) + z * Math.Sin(r) - 6377397.155 * Math.Sqrt(1 - u1 * Math.Sin(r) * Math.Sin(r));
				h = 0 - h;
			}
			Xj = Xj / Math.PI * 180;
			Yj = Yj / Math.PI * 180;
			return new PointD(Xj,Yj);
		}
		/// <summary>
		/// 緯度経度矩形を矩形座標に変換する
		/// </summary>
		/// <param name="aRectDeg">緯度経度矩形</param>
		/// <returns>矩形座標</returns>
		public static RectangleD deg2xy(RectangleD aRectDeg) {
			// Converts the Location corner and the (Right, Bottom) corner separately about
			// OriginDeg and spans the result between them, so the output's left and top come from
			// the Location corner.
			var pl = deg2xy(aRectDeg.Location,OriginDeg);
			var pr = deg2xy(new PointD(aRectDeg.Right,aRectDeg.Bottom),OriginDeg);
			return RectangleD.FromLTRB(pl.X,pl.Y,pr.X,pr.Y);
		}
		/// <summary>
		/// Indexed by (int)CurrentSokuchikei, as is a, so element 0 and element 1 of both arrays
		/// must line up with that enum's values.
		/// </summary>
		static readonly double[] rf = { 299.152813,  // 日本測地系で採用する扁平率分母
								   298.257222101 // 世界測地系で採用する扁平率分母
								 };
		static readonly double[] a = { 6377397.155,   // 日本測地系で採用する長半径
								  6378137       // 世界測地系で採用する長半径
								};
		/// <summary>
		/// Scale multiplied into both plane axes in deg2xy and divided out again in xy2deg.
		/// </summary>
		const double zm0 = 0.9999;
		/// <summary>
		/// These static fields are rewritten by CalcCoeff on every conversion and read afterwards
		/// by MeridS and the series terms.
		/// </summary>
		static double AEE;      // COEF CENTRAL ZONE N AND S
		static double CEE;      // COEF CENTRAL ZONE N AND S
		static double Ep2;
		static double AJ;   // COEF FOR MERIDI ARC (GEOMETRICAL SERIES)
		static double BJ;   //      "
		static double CJ;   //      "
		static double DJ;   //      "
		static double EJ;   //      "
		static double FJ;   //      "
		static double GJ;   //      "
		static double HJ;   //      "
		static double IJ;   //      "
		/// <summary>
		/// Evaluates AEE times (AJ·Phi − BJ/2·sin 2Phi + CJ/4·sin 4Phi − … + IJ/16·sin 16Phi), the
		/// meridian arc length from the equator to latitude Phi in radians; at Phi = 0 it returns
		/// 0. The parameters shadow the static fields, and callers pass those fields in.
		/// </summary>
		static double MeridS(double Phi,double AEE,double AJ,double BJ,double CJ,double DJ,double EJ,double FJ,double GJ,double HJ,double IJ) {
			double m = (IJ / 16) * Math.Sin(16 * Phi);
			m -= (HJ / 14) * Math.Sin(14 * Phi);
			m += (GJ / 12) * Math.Sin(12 * Phi);
			m -= (FJ / 10) * Math.Sin(10 * Phi);
			m += (EJ / 8) * Math.Sin(8 * Phi);
			m -= (DJ / 6) * Math.Sin(6 * Phi);
			m += (CJ / 4) * Math.Sin(4 * Phi);
			m -= (BJ / 2) * Math.Sin(2 * Phi);
			m += AJ * Phi;
			return AEE * m;
		}
		#region 緯度子午線長 計算関数
		/// <summary>
		/// Rebuilds the shared coefficients from the squared eccentricity e02 and the semi-major
		/// axis za as polynomials in e02 up to its eighth power, then returns the arc length at
		/// latitude B1 in radians. Callers use it both to fill the fields and to get the origin's
		/// arc.
		/// </summary>
		static double CalcCoeff(double B1,double e02,double za) {
			double e4 = e02 * e02;
			double e6 = e4 * e02;

			double e8 = e6 * e02;
			double e10 = e8 * e02;
			double e12 = e8 * e4;

			double e14 = e12 * e02;
			double e16 = e14 * e02;
			AEE = za * (1.0 - e02);
			CEE = za / Math.Sqrt(1.0 - e02);
			Ep2 = e02 / (1 - e02);

			AJ = 0.6556108826771379 * e16;
			AJ += 0.65818190574646 * e14;
			AJ += 0.6615571975708008 * e12;
			AJ += 0.6661834716796875 * e10;
			AJ += 0.67291259765625 * e8;
			AJ += 0.68359375 * e6;
			AJ += 0.703125 * e4;
			AJ += 0.75 * e02;
			AJ += 1;
			BJ = 1.1655304580926895 * e16;
			BJ += 1.151818335056305 * e14;
			BJ += 1.1340980529785156 * e12;
			BJ += 1.1103057861328125 * e10;
			BJ += 1.07666015625 * e8;
			BJ += 1.025390625 * e6;
			BJ += 0.9375 * e4;
			BJ += 0.75 * e02;
			CJ = 0.8158713206648827 * e16;
			CJ += 0.7678788900375366 * e14;
			CJ += 0.7088112831115723 * e12;
			CJ += 0.63446044921875 * e10;
			CJ += 0.538330078125 * e8;
			CJ += 0.41015625 * e6;
			CJ += 0.234375 * e4;
			DJ = 0.44502072036266327 * e16;
			DJ += 0.3839394450187683 * e14;
			DJ += 0.31502723693847656 * e12;
			DJ += 0.23792266845703125 * e10;
			DJ += 0.15380859375 * e8;
			DJ += 0.068359375 * e6;

			EJ = 0.1854253001511097 * e16;
			EJ += 0.13961434364318848 * e14;
			EJ += 0.09450817108154297 * e12;
			EJ += 0.0528717041015625 * e10;
			EJ += 0.01922607421875 * e8;

			FJ = 0.05705393850803375 * e16;
			FJ += 0.03490358591079712 * e14;
			FJ += 0.017183303833007812 * e12;
			FJ += 0.00528717041015625 * e10;
			GJ = 0.012225843966007233 * e16;
			GJ += 0.005369782447814941 * e14;
			GJ += 0.0014319419860839844 * e12;

			HJ = 0.0016301125288009644 * e16;
			HJ += 0.00038355588912963867 * e14;

			IJ = 0.00010188203305006027 * e16;

			return MeridS(B1,AEE,AJ,BJ,CJ,DJ,EJ,FJ,GJ,HJ,IJ);
		}
		#endregion

		#region 経緯度→平面直角座標の変換
		/// <summary>
		/// 経緯度→平面直角座標の変換(進歩測地系)
		/// </summary>
		/// <param name="aPointDeg">経緯度座標</param>
		/// <param name="aOriginDeg">原点の経緯度座標</param>
		public static PointD deg2xy(PointD aPointDeg,PointD aOriginDeg) {
			//緯度と原点からの経度差(ラジアン)
			double Sita = aPointDeg.Y / 180 * Math.PI;
			// Phi is the longitude difference from the origin, so the input's X is longitude and Y
			// latitude.
			double Phi = (aPointDeg.X - aOriginDeg.X) / 180 * Math.PI;
			//F1=1/Rf
			double F1 = 1 / rf[(int)CurrentSokuchikei];
			//za=A
			double za = a[(int)CurrentSokuchikei];
			//E02=F1*(2-F1)
			double E02 = F1 * (2 - F1);
			//原点緯度の子午線長
			double re_m = CalcCoeff(aOriginDeg.Y / 180 * Math.PI,E02,za);
			//tan^2(Sita),tan^4(Sita),tan^6(Sita)
			double ttan1 = Math.Tan(Sita);
			double ttan2 = ttan1 * ttan1;
			double ttan4 = ttan2 * ttan2;
			double ttan6 = ttan4 * ttan2;
			//cos^2(Sita)
			double Mcos2 = Math.Cos(Sita) * Math.Cos(Sita);
			//ep2*cos^2(Sita)
			double npow2 = Ep2 * Mcos2;
			double N2 = CEE / Math.Sqrt(1 + npow2);
			//経度差のべき乗
			double W2 = Phi * Phi;
			double W4 = W2 * W2;
			double W6 = W4 * W2;
			//緯度の子午線長
			double Meridian = MeridS(Sita,AEE,AJ,BJ,CJ,DJ,EJ,FJ,GJ,HJ,IJ);
			// Hx becomes the northing: the arc from the origin latitude plus a series in even
			// powers of the longitude difference, while Hy is the easting in odd powers. At the
			// origin both Phi and the arc difference are 0, so the result is (0, 0); a point due
			// north gets X 0 and Y equal to zm0 times the arc difference.
			double Hx = -(-1385 + 3111 * ttan2 - 543 * ttan4 + ttan6) * W6 * Math.Pow(Mcos2,3) / 40320;
			Hx -= (-61 + 58 * ttan2 - ttan4 - 270 * npow2 + 330 * ttan2 * npow2) * W4 * Math.Pow(Mcos2,2) / 720;
			Hx += (5 - ttan2 + 9 * npow2 + 4 * npow2 * npow2) * W2 * Mcos2 / 24;
			Hx += 0.5;
			Hx = Hx * N2 * Mcos2 * ttan1 * W2;
			Hx = Hx + Meridian - re_m;
			Hx *= zm0;
			double Hy = (-(-61 + 479 * ttan2 - 179 * ttan4 + ttan6) * W6 * Math.Pow(Mcos2,3) / 5040
				- (-5 + 18 * ttan2 - ttan4 - 14 * npow2 + 58 * ttan2 * npow2) * W4 * Math.Pow(Mcos2,2) / 120
				- (-1 + ttan2 - npow2) * W2 * Mcos2 / 6 + 1) * N2 * Math.Cos(Sita) * Phi;
			Hy *= zm0;
			// Easting goes to X and northing to Y.
			return new PointD(Hy,Hx);
		}
		#endregion
		/// <summary>
		/// 平面直角座標を経緯度座標に変換する(進歩測地系)
		/// </summary>
		/// <param name="aPointM">平面直角座標</param>
		public static PointD xy2deg(PointD aPointM) {
			return xy2deg(aPointM,OriginDeg);
		}
		#region 平面直角座標→経緯度座標の変換
		/// <summary>
		/// 平面直角座標→経緯度座標の変換(進歩測地系)
		/// </summary>
		/// <param name="aPointM">平面直角座標</param>
		/// <param name="aOriginDeg">原点の経緯度座標</param>
		public static PointD xy2deg(PointD aPointM,PointD aOriginDeg) {
			double Meridian;
			double Sita = aOriginDeg.Y / 180 * Math.PI;
			double Ramuda = aOriginDeg.X / 180 * Math.PI;
			//F1=1/Rf
			double F1 = 1 / rf[(int)CurrentSokuchikei];
			//za=A
			double za = a[(int)CurrentSokuchikei];
			//E02=F1*(2-F1)
			double E02 = F1 * (2 - F1);

			//再計算
			double re_m = CalcCoeff(Sita,E02,za) + aPointM.Y / zm0;
			// Newton iteration for the latitude whose meridian arc equals the origin's arc plus
			// Y/zm0, starting at the origin latitude. It stops when a step is below 1e-14 rad or
			// after 100 steps; with Y = 0 the first step is 0, so Sita stays at the origin
			// latitude.
			for(int i = 1 ; i <= 100 ; i++) {
				double Old_Sita = Sita;
				Meridian = MeridS(Sita,AEE,AJ,BJ,CJ,DJ,EJ,FJ,GJ,HJ,IJ);
				double e = 2 * (Meridian - re_m) * Math.Pow((1 - E02 * Math.Sin(Sita) * Math.Sin(Sita)),1.5);
				double e2 = 3 * E02 * (Meridian - re_m) * Math.Sin(Sita) * Math.Cos(Sita) * Math.Sqrt(1 - E02 * Math.Sin(Sita) * Math.Sin(Sita)) - 2 * za * (1 - E02);
				Sita += (e / e2);
				if(Math.Abs(Sita - Old_Sita) < 1E-14) { break; }
			}
			// HY is the easting with the scale removed; the series below correct Sita into the
			// latitude and add HY terms to the origin longitude Ramuda, so plane values (0, 0)
			// return the origin itself.
			double HY = aPointM.X / zm0;
			double t = Math.Tan(Sita);
			double t2 = t * t;
			double t4 = t2 * t2;
			double t6 = t4 * t2;
			double mm = Ep2 * Math.Cos(Sita) * Math.Cos(Sita);
			double n2 = CEE / Math.Sqrt(1 + mm);
			double n1 = n2 * Math.Cos(Sita);
			//PI/180で割ってdegreeにする
			double Lat = (((1385 + 3633 * t2 + 4095 * t4 + 1575 * t6) / (40320 * Math.Pow(n2,8)) * Math.Pow(HY,8)
				- (61 + 90 * t2 + 45 * t4 + 107 * mm - 162 * t2 * mm - 45 * t4 * mm) / (720 * Math.Pow(n2,6)) * Math.Pow(HY,6)
				+ (5 + 3 * t2 + 6 * mm - 6 * t2 * mm - 3 * Math.Pow(mm,2) - 9 * t2 * Math.Pow(mm,2)) / (24 * Math.Pow(n2,4)) * Math.Pow(HY,4)
				- (1 + mm) / (2 * Math.Pow(n2,2)) * Math.Pow(HY,2)) * t + Sita) / Math.PI * 180;
			double Lon = (-((61 + 662 * t2 + 1320 * t4 + 720 * t6) / (5040 * Math.Pow(n2,6) * n1)) * Math.Pow(HY,7)
				+ (5 + 28 * t2 + 24 * t4 + 6 * mm + 8 * t2 * mm) / (120 * Math.Pow(n2,4) * n1) * Math.Pow(HY,5)
				- (1 + 2 * t2 + mm) / (6 * Math.Pow(n2,2) * n1) * Math.Pow(HY,3)
				+ 1 / n1 * HY + Ramuda) / Math.PI * 180;
			// Returned as (longitude, latitude), the order deg2xy reads.
			return new PointD(Lon,Lat);
		}
		#endregion
		#endregion
		/// <summary>
		/// Nineteen entries numbered 1 to 19 in order, so the entry numbered n sits at index n - 1;
		/// each pairs two Dms values with its region text.
		/// </summary>
		public readonly static ZahyoKei[] ZahyoKeiArray = new[] {
			new ZahyoKei(1,
							new Dms(33,0,0),
							new Dms(129,30,0),
							"長崎県 鹿児島県のうち北方北緯32度南方北緯27度西方東経128度18分東方東経130度を境界線とする区域内（奄美群島は東経130度13分までを含む。)にあるすべての島、小島、環礁及び岩礁"
						),
			new ZahyoKei(2,
							new Dms(33,0,0),
							new Dms(131,0,0),
							"福岡県　佐賀県　熊本県　大分県　宮崎県　鹿児島県（第Ｉ系に規定する区域を除く。)"
						),
			new ZahyoKei(3,
							new Dms(36,0,0),
							new Dms(132,10,0),
							"山口県　島根県　広島県"
						),
			new ZahyoKei(4,
							new Dms(33,0,0),
							new Dms(133,30,0),
							"香川県　愛媛県　徳島県　高知県"
						),
			new ZahyoKei(5,
							new Dms(36,0,0),
							new Dms(134,20,0),
							"兵庫県　鳥取県　岡山県"
						),
			new ZahyoKei(6,
							new Dms(36,0,0),
							new Dms(136,0,0),
							"京都府　大阪府　福井県　滋賀県　三重県　奈良県 和歌山県"
						),
			new ZahyoKei(7,
							new Dms(36,0,0),
							new Dms(137,10,0),
							"石川県　富山県　岐阜県　愛知県"
						),
			new ZahyoKei(8,
							new Dms(36,0,0),
							new Dms(138,30,0),
							"新潟県　長野県　山梨県　静岡県"
						),
			new ZahyoKei(9,
							new Dms(36,0,0),
							new Dms(139,50,0),
							"東京都（XIV系、XVIII系及びXIX系に規定する区域を除く。)　福島県　栃木県　茨城県　埼玉県 千葉県 群馬県　神奈川県"
						),
			new ZahyoKei(10,
							new Dms(40,0,0),
							new Dms(140,50,0),
							"青森県　秋田県　山形県　岩手県　宮城県"
						),
			new ZahyoKei(11,
							new Dms(44,0,0),
							new Dms(140,15,0),
							"小樽市　函館市　伊達市　胆振支庁管内のうち有珠郡及び虻田郡　檜山支庁管内　後志支庁管内　渡島支庁管内"
						),
			new ZahyoKei(12,
							new Dms(44,0,0),
							new Dms(142,15,0),
							"札幌市　旭川市　稚内市　留萌市　美唄市　夕張市 岩見沢市　苫小牧市　室蘭市　士別市　名寄市　芦別市　赤平市　三笠市　滝川市　砂川市　江別市 千歳市　歌志内市　深川市　紋別市　富良野市　登別市　恵庭市　北広島市　石狩市　石狩支庁管内 網走支庁管内のうち紋別郡　上川支庁管内　宗谷支庁管内　日高支庁管内　胆振支庁管内（有珠郡及び虻田郡を除く。)　空知支庁管内　留萌支庁管内"
						),
			new ZahyoKei(13,
							new Dms(44,0,0),
							new Dms(144,15,0),
							"北見市　帯広市　釧路市　網走市　根室市　根室支庁管内　釧路支庁管内　網走支庁管内（紋別郡を除く。)　十勝支庁管内"
						),
			new ZahyoKei(14,
							new Dms(26,0,0),
							new Dms(142,0,0),
							"東京都のうち北緯28度から南であり、かつ東経140度30分から東であり東経143度から西である区域"
						),
			new ZahyoKei(15,
							new Dms(26,0,0),
							new Dms(127,30,0),
							"沖縄県のうち東経126度から東であり、かつ東経130度から西である区域"
						),
			new ZahyoKei(16,
							new Dms(26,0,0),
							new Dms(124,0,0),
							"沖縄県のうち東経126度から西である区域"
						),
			new ZahyoKei(17,
							new Dms(26,0,0),
							new Dms(131,0,0),
							"沖縄県のうち東経130度から東である区域"
						),
			new ZahyoKei(18,
							new Dms(20,0,0),
							new Dms(136,0,0),
							"東京都のうち北緯28度から南であり、かつ東経140度30分から西である区域"
						),
			new ZahyoKei(19,
							new Dms(26,0,0),
							new Dms(154,0,0),
							"東京都のうち北緯28度から南であり、かつ東経143度から東である区域"
						)
		};
	}
}
