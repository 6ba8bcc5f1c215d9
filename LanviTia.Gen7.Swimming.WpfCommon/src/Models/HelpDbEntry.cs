/*
 * A help record keyed by Id, with required keywords, path and tooltip content, and optional
 * overlay text.
 */
using System.ComponentModel.DataAnnotations;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public class HelpDbEntry
{
    [Key]
    public int Id { get; set; }

    [Required]
    public string Keywords{ get; set; }

    public string? OverlayText { get; set; }

    [Required]
    public string Path { get; set; }

    [Required]
    public string ToolTipContent { get; set; }
}
