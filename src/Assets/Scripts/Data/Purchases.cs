/*
 * Store positions and prizes. Each PurchaseInfo or RewardInfo knows its price or quantity and
 * gives its goods through GetReward, which writes into the real player's PlayerInfo. Spheres go
 * through AddBalls and counted items through AddItems. A bundle passes the call on to each of its
 * parts, and an action position runs its delegate.
 */
using System;
using System.Collections.Generic;

// A store position: what it costs and what the player gets for it.
public abstract class PurchaseInfo
{
	public CostType		costType;
	public PurchaseType	type;
	public int			cost;

	protected PurchaseInfo(CostType costType, PurchaseType type, int cost)
	{
		this.costType	= costType;
		this.type		= type;
		this.cost		= cost;
	}

	/// <summary>
	/// Rewards change PlayerInfo in memory only; nothing in these classes saves it.
	/// </summary>
	public abstract void GetReward();
}

public class BallPurchaseInfo : PurchaseInfo
{
	public BallType	ballType;
	public int		count;

	public BallPurchaseInfo(CostType costType, PurchaseType type, BallType ballType, int cost, int count) : base(costType, type, cost)
	{
		this.ballType	= ballType;
		this.count		= count;
	}

	public override void GetReward()
	{
		Player.Instance.GetInfo().AddBalls(ballType, count);
	}
}

// Coins, lures or tickets.
public class CountableItemPurchaseInfo : PurchaseInfo
{
	public int		count;

	public CountableItemPurchaseInfo(CostType costType, PurchaseType type, int cost, int count) : base(costType, type, cost)
	{
		this.count = count;
	}

	public override void GetReward()
	{
		// Uses PlayerInfo.AddItems, so only coins, lures and tickets are given; other types give
		// nothing.
		Player.Instance.GetInfo().AddItems(type, count);
	}
}

public class MoneyPurchaseInfo : CountableItemPurchaseInfo
{
	/// <summary>
	/// Adds nothing to CountableItemPurchaseInfo apart from its own type.
	/// </summary>
	public MoneyPurchaseInfo(CostType costType, PurchaseType type, int cost, int count) : base(costType, type, cost, count)
	{
	}
}

public class BundleItemPurchaseInfo : PurchaseInfo
{
	public List<PurchaseInfo>	items;

	/// <summary>
	/// The bundle passes 0 as its own cost to the base class.
	/// </summary>
	public BundleItemPurchaseInfo(CostType costType, PurchaseType type, List<PurchaseInfo> items) : base(costType, type, 0)
	{
		this.items = items;
	}

	public override void GetReward()
	{
		// Parts are given in list order. A part that is itself a bundle gives its own parts in
		// turn.
		for (int i = 0; i < items.Count; i++)
		{
			items[i].GetReward();
		}
	}
}

public class ActionPurchaseInfo : PurchaseInfo
{
	private Action mAction;

	public ActionPurchaseInfo(CostType costType, PurchaseType type, int cost, Action action) : base(costType, type, cost)
	{
		mAction = action;
	}

	public override void GetReward()
	{
		mAction();
	}
}

// A prize (wheel of fortune, PvP win): reward is the quantity given.
public abstract class RewardInfo
{
	public PurchaseType	type;
	public int			reward;

	protected RewardInfo(PurchaseType type, int reward)
	{
		this.type	= type;
		this.reward	= reward;
	}

	public abstract void GetReward();
}

public class BallRewardInfo : RewardInfo
{
	public BallType	ballType;

	public BallRewardInfo(PurchaseType type, BallType ballType, int reward) : base(type, reward)
	{
		this.ballType = ballType;
	}

	public override void GetReward()
	{
		Player.Instance.GetInfo().AddBalls(ballType, reward);
	}
}

public class CountableItemRewardInfo : RewardInfo
{
	public CountableItemRewardInfo(PurchaseType type, int reward) : base(type, reward)
	{
	}

	public override void GetReward()
	{
		Player.Instance.GetInfo().AddItems(type, reward);
	}
}
