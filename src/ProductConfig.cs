/*
 * Inspector-set description of one store pack (ID, title, text, icon and carrots granted),
 * read-only at runtime.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[System.Serializable]
public class ProductConfig {
	[SerializeField]
	string title;
	[SerializeField]
	string description;
	[SerializeField]
	string productID;
	[SerializeField]
	int awardCarrotCount;
	[SerializeField]
	Sprite productIcon;

	public string ProductID
	{
		get
		{
			return productID;
		}
	}

	public int AwardCarrotCount
	{
		get
		{
			return awardCarrotCount;
		}
	}

	public Sprite ProductIcon
	{
		get
		{
			return productIcon;
		}
	}

	public string Title
	{
		get
		{
			return title;
		}
	}

	public string Description
	{
		get
		{
			return description;
		}
	}
}


/// <summary>
/// Pairs a ProductConfig with its store Product so UI code gets both in one object.
/// </summary>
public class IAPProductDetails
{
	public ProductConfig config;
	public Product product;
}
