using UnityEngine;


/// <summary>
/// Very easy difficulty level; unlike the others it holds back patterns for the first few values.
/// </summary>
public class CAIVeryEasy : CAIStates
{
		//Specify the size of balls to observed by Ai - VERYEASY

		int m_BallRows = 3;

		/// <summary>
		/// Three rows of ten; the column width used in GetBallIndex is 30 / 3 = 10.
		/// </summary>
		int[,] m_BallSet = new int[,]  {{0,2,27,3,28,27,28,27,28,29},
			                        	{2,3,28,4,29,28,29,28,29,27},
			                            {3,4,29,0,27,29,27,29,27,28}
		                                };


		//Initialize the row and col of the pattern sets
		int m_PatternRows = 3;
	
		//Initialize the matrix of the pattern set
		int[,] m_PatternSet = new int[,]  {	{41,42,43,0},
											{43,44,45,46},
											{46,41,42,41}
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

		public CAIVeryEasy()
		{

		}
		
		
		public override void Init()
		{
				base.Init ();
		}


		public override void OnEnter()
		{
				base.OnEnter ();
				
				if(GetAIFSM == null)
					LORROTEC.CLog.Warn("AI FSM is null");
				// The first check only warns, so a null FSM still reaches this line and throws
				// here.
				if(GetAIFSM.AIFSMListener == null)
					LORROTEC.CLog.Warn("AI listner is null");
		}

	//Get the pattern index on the basis of the play count
	public override int GetPatternIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
	{
		
		int nCurrentSet = 0;
		int nCurrentPattern = 0;
		switch(aRule)
		{
			
			
		default:
			

			// Values 0 through 3 always give pattern 0, so the earliest plays skip the table.
			if(aValue <= 3)
				return 0;
			
			nCurrentSet = CGame.s_random.Next(m_PatternRows);
			// 12 / 3 = 4 columns; a value of 5 gives column 1, and values 4 and 8 land on column
			// 0.
			nCurrentPattern = aValue % (m_PatternSet.Length / m_PatternRows);
			
			return m_PatternSet[nCurrentSet,nCurrentPattern];
			
		case eRulesToUse.AtLeast1Trap:
			
			nCurrentSet = CGame.s_random.Next(m_PatternSet1TrapRows);
			// 20 / 4 = 5 columns; the first-few-values rule does not apply to traps or targets.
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
		// A value of 23 picks column 3 of a randomly chosen row.
		int nCurrentIndex = aValue % (m_BallSet.Length / m_BallRows);
		
		return m_BallSet[nCurrentSet,nCurrentIndex];
	}
}
