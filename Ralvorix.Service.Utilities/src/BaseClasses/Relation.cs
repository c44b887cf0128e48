/*
 *  @name     Ralvorix.Service.Utilities.Unopinionated.BaseClasses.RelatedAsset
 *  @description   Related asset.
 */

using System;

namespace Ralvorix.Service.Utilities.BaseClasses
{
	public struct Relation
	{
		public enum RelationType
		{
			/// <summary>
			/// The only named member, so default(RelationType) is 0 and a fresh Relation holds an
			/// unnamed Type value.
			/// </summary>
			ConnectedTo = 3
		}

		public enum RelationDirection
		{
			/// <summary>
			/// Being first, ThisIsChild is the value a default Relation has.
			/// </summary>
			ThisIsChild,
			ThisIsParent,
			Symmetrical
		}

		private int relatedAssetId;

		private RelationType type;

		private RelationDirection direction;

		private string comment;

		public int RelatedAssetId
		{
			get
			{
				return relatedAssetId;
			}
			set
			{
				relatedAssetId = value;
			}
		}

		public RelationType Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public RelationDirection Direction
		{
			get
			{
				return direction;
			}
			set
			{
				direction = value;
			}
		}

		public string Comment
		{
			get
			{
				return comment;
			}
			set
			{
				comment = value;
			}
		}

		/// <summary>
		/// Defers to ==, so Comment is ignored. Null or any non-Relation object gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is Relation)
			{
				Relation relation = (Relation)obj;
				return this == relation;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// Mixes the same three fields that == compares, so equal relations hash alike. With
			// Type 3, Direction Symmetrical (2) and id 10: (716·31+2)·31+10 = 688148.
			return (((713 + (int)Type) * 31 + (int)Direction) * 31) + RelatedAssetId;
		}

		public static bool operator ==(Relation x, Relation y)
		{
			return x.RelatedAssetId == y.RelatedAssetId && x.Type == y.Type && x.Direction == y.Direction;
		}

		public static bool operator !=(Relation x, Relation y)
		{
			return !(x == y);
		}
	}
}
