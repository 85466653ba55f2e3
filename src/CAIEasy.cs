using UnityEngine;


/// <summary>
/// Easy difficulty level: picks ball types and patterns from fixed tables, choosing the row at
/// random and the column from the caller's value.
/// </summary>
public class CAIEasy : CAIStates
{



	int m_BallRows = 3;

	/// <summary>
	/// Three rows of ten columns; m_BallRows must match the row count or the column width computed
	/// in GetBallIndex will be wrong.
	/// </summary>
	int[,] m_BallSet = new int[3,10]  {{30,30,11,30,11,51,51,1,1,51},
		                               {31,31,12,31,12,51,51,10,1,51},
		                               {32,32,11,32,12,51,51,10,10,51}
	                                  };

	//Initialize the row and col of the pattern sets
	int m_PatternRows = 3;
	
	//Initialize the matrix of the pattern set
	int[,] m_PatternSet = new int[3,7]  {{1,0,2,3,4,22,21},
		{5,6,7,8,1,3,0},
		{21,22,1,0,2,5,6}
	};

	//Initialize the row and col of the pattern sets
	int m_PatternSet1TrapRows = 4;
	
	//Initialize the matrix of the pattern set
	int[,] m_PatternSet1Trap = new int[4,5]  {{33,34,33,34,33},
		{9,10,9,10,9},
		{35,36,35,36,35},
		{37,33,10,34,37}
	};



		//Initialize the row and col of the pattern sets
		int m_PatternSet1TargetRows = 4;
		
		//Initialize the matrix of the pattern set
		int[,] m_PatternSet1Target = new int[,]  {{33,34,33,34,33},
			{9,10,9,10,9},
			{35,36,35,36,35},
			{37,33,10,34,37}
		};


	public CAIEasy()
	{
		
	}
	
	
	public override void Init()
	{
		base.Init ();
	}
	
	public override void OnEnter()
	{
		base.OnEnter ();
	}



	//Get the pattern index on the basis of the play count
	public override int GetPatternIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
	{
		
		int nCurrentSet = 0;
		int nCurrentPattern = 0;
		switch(aRule)
		{
			
			
		default:
		
			nCurrentSet = CGame.s_random.Next(m_PatternRows);//Random......
			// Column count is Length / rows, here 21 / 3 = 7, so a value of 9 picks column 2; the
			// value is assumed non-negative, since a negative remainder would index out of range.
			nCurrentPattern = aValue % (m_PatternSet.Length / m_PatternRows);

			return m_PatternSet[nCurrentSet,nCurrentPattern];
			
		// The trap and target tables are identical here, so both rules currently return the same
		// kind of entries.
		case eRulesToUse.AtLeast1Trap:
			
			nCurrentSet = CGame.s_random.Next(m_PatternSet1TrapRows);
			// 20 entries over 4 rows gives 5 columns, so a value of 7 picks column 2.
			nCurrentPattern = aValue % (m_PatternSet1Trap.Length / m_PatternSet1TrapRows);
			
			return m_PatternSet1Trap[nCurrentSet,nCurrentPattern];


		case eRulesToUse.AtLeast1Target:
			
			nCurrentSet = CGame.s_random.Next(m_PatternSet1TargetRows);
			nCurrentPattern = aValue % (m_PatternSet1Target.Length / m_PatternSet1TargetRows);

			return m_PatternSet1Target[nCurrentSet,nCurrentPattern];


		}
	}

	public override int GetBallIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
	{
		int nCurrentSet = CGame.s_random.Next(m_BallRows);//Random......
		// 30 / 3 = 10 columns; a value of 12 picks column 2 of a randomly chosen row.
		int nCurrentIndex = aValue % (m_BallSet.Length / m_BallRows);
		
		return m_BallSet[nCurrentSet,nCurrentIndex];
	}

}
