using System.Windows.Forms;
using System.Drawing;

namespace resistor
{
	/// <summary>
	/// m_nColValue is the digit and exponent; gold is -1 and silver -2, and -1 with error 20 marks
	/// an unset band. An error below zero means the colour cannot be a tolerance band.
	/// </summary>
	public class CRColor			//一つの抵抗の色毎の属性
	{
		public string m_strColor;	//色名称
		public short m_nColValue;	//数値
		public Color m_col;			//色		
		public double m_nAccidentalError;	//誤差(%)
	
		public CRColor(int nCol, string strName, Color col, double nErr)
		{
			m_nColValue = (short)nCol;
			m_strColor = strName;
			m_col = col;
			m_nAccidentalError = nErr;		
		}
	
		/// <summary>
		/// m_nAccidentalError stays 0 here, so resist_calc shows no tolerance for such a band.
		/// </summary>
		public CRColor()
		{
			m_nColValue = -1;
			m_strColor = "";
			m_col = Color.Aqua;	//aqua		
		}

		public Color GetForeColor()
		{
			Color ansCol;
			int Grn;
			int Red;
			int Blu;

			// Each channel is inverted and only its top three bits are kept, giving contrasting
			// text: Black gives (224,224,224) and White gives (0,0,0). Alpha is kept.
			Red = ~m_col.R;
			Red &= 0xE0;
			Grn = ~m_col.G;
			Grn &= 0xE0;
			Blu = ~m_col.B;
			Blu &= 0xE0;
			ansCol = Color.FromArgb(m_col.A, Red, Grn, Blu);

			return (ansCol);
		}
	}

	public class CColButton : System.Windows.Forms.Button
	{
		public CRColor m_rColor;
	}
}
