/*
 * Static lookup tables for cars, time trials, boost tiers, per-car stats and upgrade prices, plus
 * the small value structs they are built from. Every table keeps a blank or zero entry at index 0,
 * so real items start at index 1 and, where an Id is set, it equals the array index. GameManager
 * reads timeTrialArray by its selected track id and converts each TimeToUnlock to milliseconds to
 * decide best times and unlocks. The structs are plain mutable holders with no validation, so the
 * tables hold exactly the literal values written here.
 */
using UnityEngine;

public class Constants
{
    /// <summary>
    /// Index 0 is null so that car numbers 1 to 5 index this array directly, matching the Id values
    /// in Cars below.
    /// </summary>
    public static string[] cars = { null, "Car1", "Car2", "Car3", "Car4", "Car5" }; 
        

    /// <summary>
    /// Time trials 1 to 8 cover tracks 1 to 4 twice each, forward then Reverse, and trial n uses
    /// car Track. TimeToUnlock is the time a finish must beat strictly; for example entry 2 is
    /// 1'45''000, which GameManager turns into 105000 milliseconds. GameManager also uses entry i
    /// to unlock trial i+1 and single race i, and entries 4, 6 and 8 to unlock cars 2, 3 and 4.
    /// </summary>
    public static TimeTrialVariables[] timeTrialArray = {new TimeTrialVariables(){Id=0,Track=0,Reverse=false,Car=0,TimeToUnlock= new TimeStruct(){Minutes=0,Seconds=0,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=1,Track =1,Reverse=false,Car=1,TimeToUnlock= new TimeStruct(){Minutes=2,Seconds=0,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=2,Track =1,Reverse=true,Car=1,TimeToUnlock= new TimeStruct(){Minutes=1,Seconds=45,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=3,Track =2,Reverse=false,Car=2,TimeToUnlock= new TimeStruct(){Minutes=3,Seconds=40,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=4,Track =2,Reverse=true,Car=2,TimeToUnlock= new TimeStruct(){Minutes=3,Seconds=35,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=5,Track =3,Reverse=false,Car=3,TimeToUnlock= new TimeStruct(){Minutes=3,Seconds=20,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=6,Track =3,Reverse=true,Car=3,TimeToUnlock= new TimeStruct(){Minutes=3,Seconds=10,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=7,Track =4,Reverse=false,Car=4,TimeToUnlock= new TimeStruct(){Minutes=4,Seconds=10,Milliseconds=00}},
                                                         new TimeTrialVariables(){Id=8,Track =4,Reverse=true,Car=4,TimeToUnlock= new TimeStruct(){Minutes=4,Seconds=0,Milliseconds=00} } };

    /// <summary>
    /// Boost tiers 1 to 5, where Duration and Multiplier both rise with the tier; tier 3, for
    /// example, gives Duration 5.5 and Multiplier 1.5. Static field initializers run in textual
    /// order, so this array must stay above Cars, which copies its reference; moved below, every
    /// Boost in Cars would be null.
    /// </summary>
    public static Boost[] boostStats = {new Boost(){Id=0,Duration=0f,Multiplier=0f},
                                        new Boost(){Id=1,Duration=2.5f,Multiplier=1.2f},
                                        new Boost(){Id=2,Duration=4f,Multiplier=1.3f},
                                        new Boost(){Id=3,Duration=5.5f,Multiplier=1.5f },
                                        new Boost(){Id=4,Duration=7f,Multiplier=1.6f },
                                        new Boost(){Id=5,Duration=9f,Multiplier=1.8f } };

    /// <summary>
    /// Speed, Torque and Handling each hold six values, the same count as boostStats and
    /// UpgradesPrices, so one index from 0 to 5 reaches all of them. All cars share the one
    /// boostStats array object. Textures start with string.Empty, so the first real livery path is
    /// at index 1, and their lengths differ per car (9, 7, 8, 8 and 6 entries).
    /// </summary>
    public static CarStats[] Cars = { new CarStats(){Id = 0, Name = null,Speed = null,Torque = null,Boost = null,Handling = null, Textures = null },
                                      new CarStats(){Id = 1,Name = "Impreza", Speed = new int[] { 0, 120, 130, 140, 150, 160 }, Torque = new int[] { 0, 3000, 3330, 3660, 4000, 4500 },Boost=boostStats, Handling = new int[] { 1, 2, 4, 5, 6, 8 }, Textures = new string[] {string.Empty ,"Liveries/Subaru_01", "Liveries/Subaru_02", "Liveries/Subaru_03", "Liveries/Subaru_04" , "Liveries/Subaru_05" , "Liveries/Subaru_06" , "Liveries/Subaru_07" , "Liveries/Subaru_08"  } },
                                      new CarStats(){Id = 2,Name = "Evo", Speed = new int[] { 0, 140, 150, 160, 170, 180 }, Torque = new int[] { 0, 3300, 3600, 3900, 4200, 4800 },Boost=boostStats, Handling = new int[] { 1, 2, 4, 5, 6, 8 }, Textures = new string[] {string.Empty , "Liveries/Evo_01" , "Liveries/Evo_02" , "Liveries/Evo_03" , "Liveries/Evo_04" , "Liveries/Evo_05" , "Liveries/Evo_06" } },
                                      new CarStats(){Id = 3,Name = "Corolla", Speed = new int[] { 0, 240, 250, 260, 270, 280 }, Torque = new int[] { 0, 4300, 4600, 4900, 5200, 5800 }, Boost = boostStats, Handling = new int[] { 1, 2, 4, 5, 6, 8 }, Textures = new string[] { string.Empty , "Liveries/Corolla_01" , "Liveries/Corolla_02" , "Liveries/Corolla_03" , "Liveries/Corolla_04" , "Liveries/Corolla_05" , "Liveries/Corolla_06" , "Liveries/Corolla_07" } },
                                      new CarStats(){Id = 4,Name = "Golf", Speed = new int[] { 0, 240, 250, 260, 270, 280 }, Torque = new int[] { 0, 3300, 3600, 3900, 4200, 4800 },Boost=boostStats, Handling = new int[] { 1, 2, 4, 5, 6, 8 }, Textures = new string[] {string.Empty , "Liveries/Golf_01" , "Liveries/Golf_02" , "Liveries/Golf_03" , "Liveries/Golf_04" , "Liveries/Golf_05" , "Liveries/Golf_06" , "Liveries/Golf_07" } },
                                      new CarStats(){Id = 5,Name = "Mini", Speed = new int[] { 0, 140, 150, 160, 170, 180 }, Torque = new int[] { 0, 3300, 3600, 3900, 4200, 4800 },Boost=boostStats, Handling = new int[] { 1, 2, 4, 5, 6, 8 }, Textures = new string[] {string.Empty , "Liveries/Mini_01" , "Liveries/Mini_02" , "Liveries/Mini_03" , "Liveries/Mini_04" , "Liveries/Mini_05" } }
                                     };

    /// <summary>
    /// Six prices that line up with the six stat levels; entries 0 and 1 are both 0.
    /// </summary>
    public static int[] UpgradesPrices = { 0, 0, 500, 1000, 2000, 4000};

    /// <summary>
    /// Holds a time as separate fields with no normalising, so Seconds of 75 or Milliseconds of
    /// 1500 are stored as given. Being a struct, it is copied on every assignment.
    /// </summary>
    public struct TimeStruct
    {

        private int minutes;
        private int seconds;
        private int milliseconds;

        public int Minutes
        {

            get { return minutes; }
            set { minutes = value; }
            
        }
        public int Seconds
        {
            get { return seconds; }
            set { seconds = value; }

        }
        public int Milliseconds
        {

            get { return milliseconds; }
            set { milliseconds = value; }

        }
        /// <summary>
        /// Builds minutes, one apostrophe, two-digit seconds, two apostrophes, three-digit
        /// milliseconds; for Minutes 1, Seconds 5, Milliseconds 7 the result is 1'05''007. Values
        /// wider than the format, such as 1500 milliseconds, print with all their digits.
        /// </summary>
        public string Stringify()
        {

            return Minutes.ToString() + "'" + Seconds.ToString("00") + "''" + Milliseconds.ToString("000") ;

        }
    }

    /// <summary>
    /// Links a time-trial id to its track number, direction, car number and the time needed to
    /// unlock what depends on it.
    /// </summary>
    public struct TimeTrialVariables
    {

        private int id;
        private int track;
        private bool reverse;
        private int car;
        private TimeStruct timeToUnlock;

        public int Id
        {
             get { return id; }

            set { id = value; }
        }
        public int Track
        {
            get { return track; }

            set { track = value; }
        }
            
        public bool Reverse
        {
            get { return reverse; }

            set { reverse = value; }
        }
        public int Car
        {
            get { return car; }

            set { car = value; }
        }
        public TimeStruct TimeToUnlock
        {
            get { return timeToUnlock; }

            set { timeToUnlock = value; }
        }

    }
    public struct Boost
    {

        private int id;
        private float duration;
        private float multiplier;


        public int Id
        {
            get { return id; }

            set { id = value; }
        }

        public float Duration
        {
            get { return duration; }

            set { duration = value; }
        }
        public float Multiplier
        {
            get { return multiplier; }

            set { multiplier = value; }
        }

    }

    /// <summary>
    /// The array fields are references, so a copy of this struct shares its arrays with the table
    /// entry; writing an element through a copy changes Constants.Cars as well.
    /// </summary>
    public struct CarStats
    {
        private int id;
        private string name;
        private int[] speed;
        private int[] torque;
        private Boost[] boost;
        private int[] handling;
        private string[] textures;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int[] Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public int[] Torque
        {
            get { return torque; }
            set { torque = value; }
        }
        public Boost[ ] Boost
        {
            get { return boost; }
            set { boost = value; }
        }
        public int[] Handling
        {
            get { return handling; }
            set { handling = value; }
        }
        public string[] Textures
        {
            get { return textures; }
            set { textures = value; }
        }

    }

}
