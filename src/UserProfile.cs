/*
 * Plain profile data: name, avatar and progress values held as strings, skill levels as ints, and
 * int lists of ships with their levels and evolves.
 */
using System.Collections.Generic;

public class UserProfile
{
    public string name;
    public string avatar;
    public string stars;
    public string level;
    public string level_hard;
    public string endless;
    public int lv_gun_upgrade;
    public int lv_overload;
    public int lv_shield;
    public int lv_missile;
    public int lv_wealth;
    public int lv_drone;
    public List<int> ships;
    public List<int> list_ship_level;
    public List<int> list_ship_evolve;
}
