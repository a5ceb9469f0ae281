/*
 * Maps each motor type to a fixed integer index from 0 to 10, in the order the switch lists them.
 */
using UnityEngine;

public class ChooseMotorFromType
{

    /// <summary>
    /// For example, MotorType.HaLei gives 4; any type without a case logs an error and returns -1,
    /// so a caller using the result as an array index has to check for it first.
    /// </summary>
    public static int Choose(MotorType type)
    {
        switch (type)
        {
            case MotorType.ChuanQi:
                return 0;
            case MotorType.FaLaLi:
                return 1;
            case MotorType.ChuangZhanJi:
                return 2;
            case MotorType.DaoQi:
                return 3;
            case MotorType.HaLei:
                return 4;
            case MotorType.LiFan:
                return 5;
            case MotorType.BenTian:
                return 6;

            case MotorType.LinMu:
                return 7;

            case MotorType.YAMAHA:
                return 8;

            case MotorType.BaoMa:
                return 9;

            case MotorType.Haojue:
                return 10;
        }
        
        Debug.LogError("no this type");
        return -1;


    } 
}
