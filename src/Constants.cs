/*
 * Holds shared tag names and UI text fragments as static readonly strings. The tags must match
 * those set in the Unity editor, or the tag lookups find nothing.
 */
using UnityEngine;

public class Constants
{
  public static readonly string TAG_AVATAR = "avatar";

  public static readonly string TAG_AVATAR_SLOTS = "avatarSlots";

  public static readonly string TAG_MAIN_SCREEN_CONTENT = "mainScreenContent";

  public static readonly string TAG_MAIN_SCRREN_PORTRAIT = "Portrait";

  public static readonly string TAG_MAIN_SCRREN_VIEW_PAGER_CONTENT = " mainScreenViewPagerContent";

  public static readonly string TAG_MAIN_SCREEN_ACTIVE_CONTENT = "mainScreenActiveContent";

  public static readonly string TAG_AVATAR_POSITION = "avatarPosition";

  public static readonly string CHOOSE_AVATAR_MAX_NUMBER_INFO = "Maksymalna liczba graczy to ";

  /// <summary>
  /// These suffixes follow the player count; the singular one is used only when exactly one player
  /// is selected.
  /// </summary>
  public static readonly string CHOOSE_AVATAR_PLAYERS = " Graczy";

  public static readonly string CHOOSE_AVATAR_PLAYER = " Gracz";

  internal static readonly string AVATAR_CHECKBOX_PANEL = "avatarCheckboxPanel";
}
