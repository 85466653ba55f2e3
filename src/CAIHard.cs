using UnityEngine;

/// <summary>
/// Hard difficulty level, using the same row-random, column-by-value lookup as the other levels
/// over wider tables.
/// </summary>
public class CAIHard : CAIStates
{
		
		//Specify the size of balls to observed by Ai - HARD

		int m_BallRows = 3;

		/// <summary>
		/// Three rows of ten; m_BallRows has to stay equal to the row count for the column math to
		/// hold.
		/// </summary>
		int[,] m_BallSet = new int[,]  {{42,43,10,30,42,5,33,7,6,5},
			                            {43,44,11,31,43,7,34,8,13,18},
			                            {44,42,12,32,44,8,35,9,14,9}
		                               };


		//Initialize the row and col of the pattern sets
		int m_PatternRows = 4;
	
		//Initialize the matrix of the pattern set
		int[,] m_PatternSet = new int[,]  {{0,12,13,9,20,23,21,27,24,0,10,31},
			                              {14,15,0,28,16,3,13,29,20,11,17,15},
			                              {17,14,12,28,18,0,22,19,31,30,12,14},
			                              {31,32,27,17,15,14,11,0,20,8,17,12}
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

		public CAIHard()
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
				// 48 / 4 = 12 columns, so a value of 13 wraps to column 1; a negative value would
				// give a negative index.
				nCurrentPattern = aValue % (m_PatternSet.Length / m_PatternRows);
				
				return m_PatternSet[nCurrentSet,nCurrentPattern];
				
			case eRulesToUse.AtLeast1Trap:
				nCurrentSet = CGame.s_random.Next(m_PatternSet1TrapRows);
				// Both trap and target tables hold 4 rows of 5, so values repeat every 5 calls.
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
		// 30 / 3 = 10 columns, so the ball cycle repeats every ten values.
		int nCurrentIndex = aValue % (m_BallSet.Length / m_BallRows);
		
		return m_BallSet[nCurrentSet,nCurrentIndex];
	}

}
