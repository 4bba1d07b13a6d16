/*
 * Plain data row holding a point value and an inDate string that defaults to empty.
 */
using UnityEngine;

public class DBRow_RankTest
{
    public int point;
    public string inDate = "";
}
