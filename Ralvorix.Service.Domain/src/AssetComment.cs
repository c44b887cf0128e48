/*
 * Holds a comment text tied to an asset id, with an optional free-text author.
 */
namespace Ralvorix.Service.Domain;

public class AssetComment
{
    public AssetComment()
    {
    }


        public int CommentId { get; set; }

        public int AssetId { get; set; }

        public string? Comment { get; set; }

        public string? AddedBy { get; set; }
}
