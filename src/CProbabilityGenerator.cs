/*
 * Picks ids so that, over many draws, each id's share of draws tracks its weight. Add stores a
 * Prob per id and renormalizes every target share. GetNext counts the draw, keeps the ids whose
 * share so far is below target, and picks one of them uniformly.
 */
using UnityEngine;
using System.Collections;

public class Prob
{
	public	float		setProb		= 0;
	public	float		calProb		= 0;
	public	float		actProb		= 0;
	public	int			count		= 0;
	public	int			id			= 0;

	int id_2;
	float setProb_2;

	public Prob(int _id, float _setProb)
	{
		id = _id;
		setProb = _setProb;
		calProb = 0.0f;
		actProb = 0.0f;
		count = 0;
	}

	public Prob Clone()
	{
		Prob p = new Prob (id, setProb);
		p.calProb = calProb;
		p.actProb = actProb;
		p.count = count;
		return p;
	}
}

public class ProbabilityGenerator 
{
	private ArrayList probs;
	private int total;
	private int totalSetValue;

	public ProbabilityGenerator()
	{
		probs = new ArrayList();
		Clear ();
	}

	public void Clear ()
	{
		probs.Clear ();
		total = 0;
		totalSetValue = 0;
	}

	public void Add (int _type, int _prob)
	{
		probs.Add (new Prob(_type, _prob));
		Prob pd = probs[probs.Count - 1] as Prob;
		
		totalSetValue += (int)pd.setProb;
		
		// Recomputes every target share against the new sum; weights 1 and 3 give 0.25 and 0.75.
		for(int i=0;i<probs.Count;i++)
		{
			Prob p = probs[i] as Prob;
			p.actProb = p.setProb/totalSetValue;
			probs[i] = p;
			p = null;
		}
	}

	public int GetNext()
	{
		total++;
		ArrayList tmps = new ArrayList();
		for(int x=0;x<probs.Count;x++)
		{
			if(ProcessProbability(probs[x] as Prob))
			{
				tmps.Add(probs[x] as Prob);
			}
		}		
		int selectedIdx = Random.Range (0, tmps.Count);
		Prob tmp = tmps[selectedIdx] as Prob;
		tmp.count++;
		return tmp.id;
	}

	private bool ProcessProbability(Prob _obj)
	{
		Prob prob = _obj;
		// Observed share is count over draws so far, including the current one.
		prob.calProb = (float)prob.count / total;
		if (prob.calProb >= prob.actProb)
			return false;
		else
			return true;
	}
}
