using UnityEngine;

/// <summary>
/// Very hard difficulty level, with the widest ball table of all the levels.
/// </summary>
public class CAIVeryHard : CAIStates
{		
		//Specify the size of balls to observed by Ai - Very HARD
		
		int m_BallRows = 3;
		
		/// <summary>
		/// Three rows of 23 columns; every row must keep the same length, as a rectangular array
		/// requires.
		/// </summary>
		int[,] m_BallSet = new int[,]  {{54,37,56,47,52,54,23,52,36,48,39,48,25,6,45,0,5,16,19,45,21,27,48},
			{55,38,56,49,53,55,23,53,37,49,40,49,26,13,46,2,7,17,20,46,22,28,49},
			{58,39,56,58,52,58,23,58,38,50,41,50,26,14,47,3,8,18,20,47,22,29,50}
		};
		
		
		//Initialize the row and col of the pattern sets
		int m_PatternRows = 4;
		
		//Initialize the matrix of the pattern set
		int[,] m_PatternSet = new int[,]  {{12,13,9,20,23,21,27,24,10,31},
			{14,15,28,16,3,13,29,20,11,17},
			{17,12,28,18,22,19,31,30,12,14},
			{31,32,27,15,14,11,20,8,17,12}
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
		
		public CAIVeryHard()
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
		

		public override int GetPatternIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
		{
			
			int nCurrentSet = 0;
			int nCurrentPattern = 0;
			switch(aRule)
			{
				
				
			default:
				nCurrentSet = CGame.s_random.Next(m_PatternRows);
				// 40 / 4 = 10 columns, so a value of 15 picks column 5.
				nCurrentPattern = aValue % (m_PatternSet.Length / m_PatternRows);
				
				return m_PatternSet[nCurrentSet,nCurrentPattern];
				
			case eRulesToUse.AtLeast1Trap:
				nCurrentSet = CGame.s_random.Next(m_PatternSet1TrapRows);
				// 20 / 4 = 5 columns; the trap and target tables hold the same values.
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
				// 69 / 3 = 23 columns, so a value of 30 picks column 7.
				int nCurrentIndex = aValue % (m_BallSet.Length / m_BallRows);
				
				return m_BallSet[nCurrentSet,nCurrentIndex];
		}
		
		
}
