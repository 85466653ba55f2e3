using UnityEngine;

/// <summary>
/// Medium difficulty level, sharing the lookup scheme of the other levels with its own ball and
/// pattern tables.
/// </summary>
public class CAIMedium : CAIStates
{

	int m_BallRows = 3;

	int[,] m_BallSet = new int[,]  {{16,17,18,39,16,1,40,41,36,39},
		                            {17,18,16,40,17,10,41,39,37,40},
		                            {18,16,17,41,18,1,39,40,38,41}
	                                };


		//Initialize the row and col of the pattern sets
		int m_PatternRows = 3;
	
		//Initialize the matrix of the pattern set
		int[,] m_PatternSet = new int[,]  {{9,0,10,11,26,30,10},
			{27,28,0,29,30,9,26},
			{10,27,9,28,10,11,0}
		};

		//Initialize the row and col of the pattern sets
		int m_PatternSet1TrapRows = 4;
			
		//Initialize the matrix of the pattern set
		int[,] m_PatternSet1Trap = new int[,]  {{33,34,33,34,33},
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

		public CAIMedium()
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
				nCurrentSet = CGame.s_random.Next(m_PatternRows);
				// 21 / 3 = 7 columns, so a value of 10 picks column 3 of a random row.
				nCurrentPattern = aValue % (m_PatternSet.Length / m_PatternRows);
				
				return m_PatternSet[nCurrentSet,nCurrentPattern];
				
			case eRulesToUse.AtLeast1Trap:
				nCurrentSet = CGame.s_random.Next(m_PatternSet1TrapRows);
				// 20 / 4 = 5 columns; a value of 5 wraps back to column 0.
				nCurrentPattern = aValue % (m_PatternSet1Trap.Length / m_PatternSet1TrapRows);
				
				return m_PatternSet1Trap[nCurrentSet,nCurrentPattern];
				
				
			case eRulesToUse.AtLeast1Target:
				nCurrentSet = CGame.s_random.Next(m_PatternSet1TargetRows);
				// This table matches the trap table entry for entry, so the two rules give the
				// same spread.
				nCurrentPattern = aValue % (m_PatternSet1Target.Length / m_PatternSet1TargetRows);
				
				return m_PatternSet1Target[nCurrentSet,nCurrentPattern];
				
				
			}
		}

	public override int GetBallIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
	{
		int nCurrentSet = CGame.s_random.Next(m_BallRows);//Random......
		// 30 / 3 = 10 columns; the value must be non-negative or the modulo yields a negative
		// index.
		int nCurrentIndex = aValue % (m_BallSet.Length / m_BallRows);
		
		return m_BallSet[nCurrentSet,nCurrentIndex];
	}

}
