/*
 * Builds one player record from a database row and answers questions about it: its attributes,
 * skill flags, names, nationality and the teams that use it. The constructor passes the row's
 * PlayerID to the base class and then calls Load. Load adds most numeric columns onto the field
 * defaults, creates the positions object and then caches an overall rating computed by getoverall
 * for the registered position. LinkCountry must run after Load to turn the two nationality ids
 * into Country objects. PlayFor, NotPlayFor and IsPlayingFor keep the team list, which IsFreeAgent
 * and IsMultiClub count, leaving national teams out.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PesLib
{
	/// <summary>
	/// Most numeric attributes have nonzero field initializers, and Load adds row values onto them.
	/// A loaded value is therefore the initializer plus the stored column, not the column alone.
	/// </summary>
	public class Player : IdObject
	{
		#region 属性
		/// <summary>
		/// Set only at the end of Load. Property setters do not recompute it, so after attributes
		/// change it keeps the old rating until getoverall is called and the result is assigned
		/// here.
		/// </summary>
		private int m_overall = 0;
		public int overall { get { return m_overall; } set { m_overall = value; } }
		/// <summary>
		/// This is a public field, so outside code can replace it or set it to null. That is why
		/// every team method below checks it for null first.
		/// </summary>
		public TeamList m_PlayingForTeams = new TeamList();
		private int m_youthclubID;
		public int youthclubid
		{
			get { return m_youthclubID; }
			set { m_youthclubID = value; }
		}

		private int m_PlayerID;
		public int PlayerID
		{
			get { return m_PlayerID; }
			set { m_PlayerID = value; }
		}

		private int m_Nationality_1;
		public int Nationality_1
		{
			get { return m_Nationality_1; }
			set { m_Nationality_1 = value; }
		}

		private int m_Nationality_2;
		public int Nationality_2
		{
			get { return m_Nationality_2; }
			set { m_Nationality_2 = value; }
		}

		/// <summary>
		/// Load adds the Height column to this 100, so a stored 82 loads as 182.
		/// </summary>
		private int m_Height = 100;
		public int Height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}

		/// <summary>
		/// Like the other skill attributes that start at 40, Load adds the column to this default.
		/// A stored 35 becomes 75.
		/// </summary>
		private int m_PlaceKicking = 40;
		public int PlaceKicking
		{
			get { return m_PlaceKicking; }
			set { m_PlaceKicking = value; }
		}

		/// <summary>
		/// Starts at 30 before Load adds the Weight column. A stored 45 loads as 75.
		/// </summary>
		private int m_Weight = 30;
		public int Weight
		{
			get { return m_Weight; }
			set { m_Weight = value; }
		}

		/// <summary>
		/// Fields with no initializer start at 0, so for them the += in Load gives just the column
		/// value.
		/// </summary>
		private int m_GoalCelebration;
		public int GoalCelebration
		{
			get { return m_GoalCelebration; }
			set { m_GoalCelebration = value; }
		}

		private int m_LowPass = 40;
		public int LowPass
		{
			get { return m_LowPass; }
			set { m_LowPass = value; }
		}

		private int m_Clearing = 40;
		public int Clearing
		{
			get { return m_Clearing; }
			set { m_Clearing = value; }
		}

		private int m_DefensiveProwess = 40;
		public int DefensiveProwess
		{
			get { return m_DefensiveProwess; }
			set { m_DefensiveProwess = value; }
		}

		private int m_BallControl = 40;
		public int BallControl
		{
			get { return m_BallControl; }
			set { m_BallControl = value; }
		}

		private int m_Header = 40;
		public int Header
		{
			get { return m_Header; }
			set { m_Header = value; }
		}

		private int m_Jump = 40;
		public int Jump
		{
			get { return m_Jump; }
			set { m_Jump = value; }
		}

		private int m_Catching = 40;
		public int Catching
		{
			get { return m_Catching; }
			set { m_Catching = value; }
		}

		private int m_Coverage = 40;
		public int Coverage
		{
			get { return m_Coverage; }
			set { m_Coverage = value; }
		}

		/// <summary>
		/// The position fields (LB, GK, DMF, CMF and so on) start at 0 and take the column value.
		/// getoverall reads none of them; it rates a role only from the skill attributes.
		/// </summary>
		private int m_LB;
		public int LB
		{
			get { return m_LB; }
			set { m_LB = value; }
		}

		private int m_Speed = 40;
		public int Speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		private int m_BallWinning = 40;
		public int BallWinning
		{
			get { return m_BallWinning; }
			set { m_BallWinning = value; }
		}

		private int m_Finishing = 40;
		public int Finishing
		{
			get { return m_Finishing; }
			set { m_Finishing = value; }
		}

		private int m_Reflexes = 40;
		public int Reflexes
		{
			get { return m_Reflexes; }
			set { m_Reflexes = value; }
		}

		private int m_Goalkeeping = 40;
		public int Goalkeeping
		{
			get { return m_Goalkeeping; }
			set { m_Goalkeeping = value; }
		}

		private int m_GK;
		public int GK
		{
			get { return m_GK; }
			set { m_GK = value; }
		}

		private int m_Swerve = 40;
		public int Swerve
		{
			get { return m_Swerve; }
			set { m_Swerve = value; }
		}

		private int m_Stamina = 40;
		public int Stamina
		{
			get { return m_Stamina; }
			set { m_Stamina = value; }
		}

		private int m_ExplosivePower = 40;
		public int ExplosivePower
		{
			get { return m_ExplosivePower; }
			set { m_ExplosivePower = value; }
		}

		private int m_Dribbling = 40;
		public int Dribbling
		{
			get { return m_Dribbling; }
			set { m_Dribbling = value; }
		}

		private int m_KickingPower = 40;
		public int KickingPower
		{
			get { return m_KickingPower; }
			set { m_KickingPower = value; }
		}

		private int m_PenaltyKickMotion;
		public int PenaltyKickMotion
		{
			get { return m_PenaltyKickMotion; }
			set { m_PenaltyKickMotion = value; }
		}

		private int m_AttackingProwess = 40;
		public int AttackingProwess
		{
			get { return m_AttackingProwess; }
			set { m_AttackingProwess = value; }
		}

		private int m_BodyControl = 40;
		public int BodyControl
		{
			get { return m_BodyControl; }
			set { m_BodyControl = value; }
		}

		private int m_PhysicalContact = 40;
		public int PhysicalContact
		{
			get { return m_PhysicalContact; }
			set { m_PhysicalContact = value; }
		}

		private int m_LoftedPass = 40;
		public int LoftedPass
		{
			get { return m_LoftedPass; }
			set { m_LoftedPass = value; }
		}

		/// <summary>
		/// Load adds the Age column to this base of 15, so a stored 12 gives an age of 27.
		/// </summary>
		private int m_Age = 15;
		public int Age
		{
			get { return m_Age; }
			set { m_Age = value; }
		}

		private int m_PlayingAttitude;
		public int PlayingAttitude
		{
			get { return m_PlayingAttitude; }
			set { m_PlayingAttitude = value; }
		}

		private int m_PlayingStyle = 0;
		public int PlayingStyle
		{
			get { return m_PlayingStyle; }
			set { m_PlayingStyle = value; }
		}

		private int m_FreeKickMotion = 0;
		public int FreeKickMotion
		{
			get { return m_FreeKickMotion; }
			set { m_FreeKickMotion = value; }
		}

		/// <summary>
		/// Load casts the column straight to ERole with no offset. This value picks the formula for
		/// the overall rating that Load caches.
		/// </summary>
		private ERole m_RegisteredPosition;
		public ERole RegisteredPosition
		{
			get { return m_RegisteredPosition; }
			set { m_RegisteredPosition = value; }
		}

		private int m_Form = 0;
		public int Form
		{
			get { return m_Form; }
			set { m_Form = value; }
		}

		private int m_CornerKickMotion = 0;
		public int CornerKickMotion
		{
			get { return m_CornerKickMotion; }
			set { m_CornerKickMotion = value; }
		}

		private int m_ArmMovement_Dribbling = 0;
		public int ArmMovement_Dribbling
		{
			get { return m_ArmMovement_Dribbling; }
			set { m_ArmMovement_Dribbling = value; }
		}

		private int m_ArmMovement_Running = 0;
		public int ArmMovement_Running
		{
			get { return m_ArmMovement_Running; }
			set { m_ArmMovement_Running = value; }
		}

		private int m_Star_layerIndicator_Reputation_Popularity = 0;
		public int Star_layerIndicator_Reputation_Popularity
		{
			get { return m_Star_layerIndicator_Reputation_Popularity; }
			set { m_Star_layerIndicator_Reputation_Popularity = value; }
		}

		private int m_DMF = 0;
		public int DMF
		{
			get { return m_DMF; }
			set { m_DMF = value; }
		}

		private int m_WeakFootUsage = 0;
		public int WeakFootUsage
		{
			get { return m_WeakFootUsage; }
			set { m_WeakFootUsage = value; }
		}

		private int m_CMF = 0;
		public int CMF
		{
			get { return m_CMF; }
			set { m_CMF = value; }
		}

		private int m_InjuryResistance = 0;
		public int InjuryResistance
		{
			get { return m_InjuryResistance; }
			set { m_InjuryResistance = value; }
		}

		private int m_RMF = 0;
		public int RMF
		{
			get { return m_RMF; }
			set { m_RMF = value; }
		}

		private int m_WeakFootAccuracy = 0;
		public int WeakFootAccuracy
		{
			get { return m_WeakFootAccuracy; }
			set { m_WeakFootAccuracy = value; }
		}

		private int m_AMF = 0;
		public int AMF
		{
			get { return m_AMF; }
			set { m_AMF = value; }
		}

		private int m_Hunching_Dribbling = 0;
		public int Hunching_Dribbling
		{
			get { return m_Hunching_Dribbling; }
			set { m_Hunching_Dribbling = value; }
		}

		private int m_CB = 0;
		public int CB
		{
			get { return m_CB; }
			set { m_CB = value; }
		}

		private int m_CF = 0;
		public int CF
		{
			get { return m_CF; }
			set { m_CF = value; }
		}

		private int m_LWF = 0;
		public int LWF
		{
			get { return m_LWF; }
			set { m_LWF = value; }
		}

		private int m_RB = 0;
		public int RB
		{
			get { return m_RB; }
			set { m_RB = value; }
		}

		private int m_LMF = 0;
		public int LMF
		{
			get { return m_LMF; }
			set { m_LMF = value; }
		}

		private int m_RWF = 0;
		public int RWF
		{
			get { return m_RWF; }
			set { m_RWF = value; }
		}

		private int m_Hunching_Running = 0;
		public int Hunching_Running
		{
			get { return m_Hunching_Running; }
			set { m_Hunching_Running = value; }
		}

		private int m_SS = 0;
		public int SS
		{
			get { return m_SS; }
			set { m_SS = value; }
		}

		private int m_DribblingMotion = 0;
		public int DribblingMotion
		{
			get { return m_DribblingMotion; }
			set { m_DribblingMotion = value; }
		}

		/// <summary>
		/// The bool flags get no offset. Load sets each one with Convert.ToBoolean, so any nonzero
		/// numeric column value reads as true.
		/// </summary>
		private bool m_EarlyCross = false;
		public bool EarlyCross
		{
			get { return m_EarlyCross; }
			set { m_EarlyCross = value; }
		}

		private bool m_Sombrero = false;
		public bool Sombrero
		{
			get { return m_Sombrero; }
			set { m_Sombrero = value; }
		}

		private bool m_PinpointCrossing;
		public bool PinpointCrossing
		{
			get { return m_PinpointCrossing; }
			set { m_PinpointCrossing = value; }
		}

		private bool m_WeightedPass;
		public bool WeightedPass
		{
			get { return m_WeightedPass; }
			set { m_WeightedPass = value; }
		}

		private bool m_FlipFlap;
		public bool FlipFlap
		{
			get { return m_FlipFlap; }
			set { m_FlipFlap = value; }
		}

		private bool m_FightingSpirit;
		public bool FightingSpirit
		{
			get { return m_FightingSpirit; }
			set { m_FightingSpirit = value; }
		}

		private bool m_LowLoftedPass;
		public bool LowLoftedPass
		{
			get { return m_LowLoftedPass; }
			set { m_LowLoftedPass = value; }
		}

		private bool m_Trickster;
		public bool Trickster
		{
			get { return m_Trickster; }
			set { m_Trickster = value; }
		}

		private bool m_LowPuntTrajectory;
		public bool LowPuntTrajectory
		{
			get { return m_LowPuntTrajectory; }
			set { m_LowPuntTrajectory = value; }
		}

		private bool m_Malicia;
		public bool Malicia
		{
			get { return m_Malicia; }
			set { m_Malicia = value; }
		}

		private bool m_Captaincy;
		public bool Captaincy
		{
			get { return m_Captaincy; }
			set { m_Captaincy = value; }
		}

		private bool m_OutsideCurler;
		public bool OutsideCurler
		{
			get { return m_OutsideCurler; }
			set { m_OutsideCurler = value; }
		}

		private bool m_Heading;
		public bool Heading
		{
			get { return m_Heading; }
			set { m_Heading = value; }
		}

		private bool m_MarseilleTurn;
		public bool MarseilleTurn
		{
			get { return m_MarseilleTurn; }
			set { m_MarseilleTurn = value; }
		}

		private bool m_Legend;
		public bool Legend
		{
			get { return m_Legend; }
			set { m_Legend = value; }
		}

		private bool m_ManMarking;
		public bool ManMarking
		{
			get { return m_ManMarking; }
			set { m_ManMarking = value; }
		}

		private bool m_unknown;
		public bool unknown
		{
			get { return m_unknown; }
			set { m_unknown = value; }
		}

		private bool m_HeelTrick;
		public bool HeelTrick
		{
			get { return m_HeelTrick; }
			set { m_HeelTrick = value; }
		}

		private bool m_OneTouchPass;
		public bool OneTouchPass
		{
			get { return m_OneTouchPass; }
			set { m_OneTouchPass = value; }
		}

		private bool m_LongRanger;
		public bool LongRanger
		{
			get { return m_LongRanger; }
			set { m_LongRanger = value; }
		}

		private bool m_Imaginary_ClassicPlayer;
		public bool Imaginary_ClassicPlayer
		{
			get { return m_Imaginary_ClassicPlayer; }
			set { m_Imaginary_ClassicPlayer = value; }
		}

        private bool m_StrongerHand;
        public bool StrongerHand
        {
            get { return m_StrongerHand; }
            set { m_StrongerHand = value; }
        }

		private bool m_IncisiveRun;
		public bool IncisiveRun
		{
			get { return m_IncisiveRun; }
			set { m_IncisiveRun = value; }
		}

		private bool m_FirstTimeShot;
		public bool FirstTimeShot
		{
			get { return m_FirstTimeShot; }
			set { m_FirstTimeShot = value; }
		}

		private bool m_KnuckleShot;
		public bool KnuckleShot
		{
			get { return m_KnuckleShot; }
			set { m_KnuckleShot = value; }
		}

		private bool m_StrongerFoot;
		public bool StrongerFoot
		{
			get { return m_StrongerFoot; }
			set { m_StrongerFoot = value; }
		}

		private bool m_AcrobaticFinishing;
		public bool AcrobaticFinishing
		{
			get { return m_AcrobaticFinishing; }
			set { m_AcrobaticFinishing = value; }
		}

		private bool m_Rabona;
		public bool Rabona
		{
			get { return m_Rabona; }
			set { m_Rabona = value; }
		}

		private bool m_SuperSub;
		public bool SuperSub
		{
			get { return m_SuperSub; }
			set { m_SuperSub = value; }
		}

		private bool m_TrackBack;
		public bool TrackBack
		{
			get { return m_TrackBack; }
			set { m_TrackBack = value; }
		}

		private bool m_ScissorsFeint;
		public bool ScissorsFeint
		{
			get { return m_ScissorsFeint; }
			set { m_ScissorsFeint = value; }
		}

		private bool m_LongThrow;
		public bool LongThrow
		{
			get { return m_LongThrow; }
			set { m_LongThrow = value; }
		}

		private bool m_GKLongThrow;
		public bool GKLongThrow
		{
			get { return m_GKLongThrow; }
			set { m_GKLongThrow = value; }
		}

		private bool m_ScotchMove;
		public bool ScotchMove
		{
			get { return m_ScotchMove; }
			set { m_ScotchMove = value; }
		}

		private bool m_SpeedingBullet;
		public bool SpeedingBullet
		{
			get { return m_SpeedingBullet; }
			set { m_SpeedingBullet = value; }
		}

		private bool m_LongRangeDrive;
		public bool LongRangeDrive
		{
			get { return m_LongRangeDrive; }
			set { m_LongRangeDrive = value; }
		}

		private bool m_CutBehindTurn;
		public bool CutBehindTurn
		{
			get { return m_CutBehindTurn; }
			set { m_CutBehindTurn = value; }
		}

		private bool m_LongBallExpert;
		public bool LongBallExpert
		{
			get { return m_LongBallExpert; }
			set { m_LongBallExpert = value; }
		}

		private bool m_AcrobaticClearance;
		public bool AcrobaticClearance
		{
			get { return m_AcrobaticClearance; }
			set { m_AcrobaticClearance = value; }
		}

		private bool m_MazingRun;
		public bool MazingRun
		{
			get { return m_MazingRun; }
			set { m_MazingRun = value; }
		}

		/// <summary>
		/// Load fills this with an as-cast. It stays null when the column holds anything other than
		/// a byte array, DBNull included.
		/// </summary>
		private byte[] m_JapaneseName;
		public byte[] JapaneseName
		{
			get { return m_JapaneseName; }
			set { m_JapaneseName = value; }
		}

		private string m_ShirtName;
		public string ShirtName
		{
			get { return m_ShirtName; }
			set { m_ShirtName = value; }
		}

		private string m_PlayerName;
		public string PlayerName
		{
			get { return m_PlayerName; }
			set { m_PlayerName = value; }
		}

		private Shoes m_boot;
		public Shoes boot
		{
			get { return m_boot; }
			set { m_boot = value; }
		}

		private Gloves m_glove;
		public Gloves glove
		{
			get { return m_glove; }
			set { m_glove = value; }
		}

		/// <summary>
		/// The setter keeps m_Nationality_1 equal to the country's Id, and sets it to 0 when given
		/// null. LinkCountry writes m_Country1 directly and does not go through this setter.
		/// </summary>
		private Country m_Country1;
		public Country Country1
		{
			get { return m_Country1; }
			set
			{ m_Country1 = value;
				if (m_Country1 != null)
				{
					m_Nationality_1 = Country1.Id ;
				}
				else
				{
					m_Nationality_1 = 0;
				}
			}
		}

		/// <summary>
		/// Same syncing as Country1: m_Nationality_2 follows the assigned country's Id, or becomes
		/// 0 on null.
		/// </summary>
		private Country m_Country2;
		public Country Country2
		{
			get { return m_Country2; }
			set {
				m_Country2 = value;
				if (m_Country2 != null)
				{
					m_Nationality_2 = Country2.Id ;
				}
				else
				{
					m_Nationality_2 = 0;
				}
			}
		}

		/// <summary>
		/// Load rebuilds this from the finished player each time. Assigning a different object here
		/// leaves overall unchanged.
		/// </summary>
		private positions m_positions;
		public positions positions
		{
			get { return m_positions; }
			set { m_positions = value; }
		}
		#endregion

		/// <summary>
		/// 根据数据库记录得到球员基本信息
		/// </summary>
		/// <param name="r">球员信息记录对象</param>
		public Player(DataRow r)
			: base(Convert.ToInt32(r["PlayerID"]))
		{
			// The base constructor already received PlayerID. Load reads the same column again
			// into m_PlayerID, so the two agree right after construction.
			Load(r);
		}

		public void Load(DataRow r)
		{
			// Each column is looked up by name. A missing column throws ArgumentException, and a
			// DBNull value throws InvalidCastException from Convert.ToInt32, so the row must hold
			// every column named in Load.
			m_youthclubID = Convert.ToInt32(r["YouthClubID"]);
			m_PlayerID = Convert.ToInt32(r["PlayerID"]);
			m_Nationality_1 = Convert.ToInt32(r["Nationality1"]);
			m_Nationality_2 = Convert.ToInt32(r["Nationality2"]);
			// From here on, numeric attributes use += onto their defaults. Load assumes a newly
			// constructed object: calling it again on the same player stacks a second copy of each
			// row value on top.
			m_Height += Convert.ToInt32(r["Height"]);
			m_PlaceKicking += Convert.ToInt32(r["PlaceKicking"]);
			m_Weight += Convert.ToInt32(r["Weight"]);
			m_GoalCelebration += Convert.ToInt32(r["GoalCelebration"]);
			m_LowPass += Convert.ToInt32(r["LowPass"]);
			m_Clearing += Convert.ToInt32(r["Clearing"]);
			m_DefensiveProwess += Convert.ToInt32(r["DefensiveProwess"]);
			m_BallControl += Convert.ToInt32(r["BallControl"]);
			m_Header += Convert.ToInt32(r["Header"]);
			m_Jump += Convert.ToInt32(r["Jump"]);
			m_Catching += Convert.ToInt32(r["Catching"]);
			m_Coverage += Convert.ToInt32(r["Coverage"]);
			m_LB += Convert.ToInt32(r["LB"]);
			m_Speed += Convert.ToInt32(r["Speed"]);
			m_BallWinning += Convert.ToInt32(r["BallWinning"]);
			m_Finishing += Convert.ToInt32(r["Finishing"]);
			m_Reflexes += Convert.ToInt32(r["Reflexes"]);
			m_Goalkeeping += Convert.ToInt32(r["Goalkeeping"]);
			m_GK += Convert.ToInt32(r["GK"]);
			m_Swerve += Convert.ToInt32(r["Swerve"]);
			m_Stamina += Convert.ToInt32(r["Stamina"]);
			m_ExplosivePower += Convert.ToInt32(r["ExplosivePower"]);
			m_Dribbling += Convert.ToInt32(r["Dribbling"]);
			m_KickingPower += Convert.ToInt32(r["KickingPower"]);
			m_PenaltyKickMotion += Convert.ToInt32(r["PenaltyKickMotion"]);
			m_AttackingProwess += Convert.ToInt32(r["AttackingProwess"]);
			m_BodyControl += Convert.ToInt32(r["BodyControl"]);
			m_PhysicalContact += Convert.ToInt32(r["PhysicalContact"]);
			m_LoftedPass += Convert.ToInt32(r["LoftedPass"]);
			m_Age += Convert.ToInt32(r["Age"]);
			m_PlayingAttitude += Convert.ToInt32(r["PlayingAttitude"]);
			m_PlayingStyle += Convert.ToInt32(r["PlayingStyle"]);
			m_FreeKickMotion += Convert.ToInt32(r["FreeKickMotion"]);
			// RegisteredPosition is assigned, not added. It has no default to offset.
			m_RegisteredPosition = (ERole)Convert.ToInt32(r["RegisteredPosition"]);
			m_Form += Convert.ToInt32(r["Form"]);
			m_CornerKickMotion += Convert.ToInt32(r["CornerKickMotion"]);
			m_ArmMovement_Dribbling += Convert.ToInt32(r["ArmMovement_Dribbling"]);
			m_ArmMovement_Running += Convert.ToInt32(r["ArmMovement_Running"]);
			m_Star_layerIndicator_Reputation_Popularity += Convert.ToInt32(r["Star_layerIndicator_Reputation_Popularity"]);
			m_DMF += Convert.ToInt32(r["DMF"]);
			m_WeakFootUsage += Convert.ToInt32(r["WeakFootUsage"]);
			m_CMF += Convert.ToInt32(r["CMF"]);
			m_InjuryResistance += Convert.ToInt32(r["InjuryResistance"]);
			m_RMF += Convert.ToInt32(r["RMF"]);
			m_WeakFootAccuracy += Convert.ToInt32(r["WeakFootAccuracy"]);
			m_AMF += Convert.ToInt32(r["AMF"]);
			m_Hunching_Dribbling += Convert.ToInt32(r["Hunching_Dribbling"]);
			m_CB += Convert.ToInt32(r["CB"]);
			m_CF += Convert.ToInt32(r["CF"]);
			m_LWF += Convert.ToInt32(r["LWF"]);
			m_RB += Convert.ToInt32(r["RB"]);
			m_LMF += Convert.ToInt32(r["LMF"]);
			m_RWF += Convert.ToInt32(r["RWF"]);
			m_Hunching_Running += Convert.ToInt32(r["Hunching_Running"]);
			m_SS += Convert.ToInt32(r["SS"]);
			m_DribblingMotion += Convert.ToInt32(r["DribblingMotion"]);
			// Flags are assigned outright, so unlike the += lines above they do not depend on what
			// the object held before.
			m_EarlyCross = Convert.ToBoolean(r["EarlyCross"]);
			m_Sombrero = Convert.ToBoolean(r["Sombrero"]);
			m_PinpointCrossing = Convert.ToBoolean(r["PinpointCrossing"]);
			m_WeightedPass = Convert.ToBoolean(r["WeightedPass"]);
			m_FlipFlap = Convert.ToBoolean(r["FlipFlap"]);
			m_FightingSpirit = Convert.ToBoolean(r["FightingSpirit"]);
			m_LowLoftedPass = Convert.ToBoolean(r["LowLoftedPass"]);
			m_Trickster = Convert.ToBoolean(r["Trickster"]);
			m_LowPuntTrajectory = Convert.ToBoolean(r["LowPuntTrajectory"]);
			m_Malicia = Convert.ToBoolean(r["Malicia"]);
			m_Captaincy = Convert.ToBoolean(r["Captaincy"]);
			m_OutsideCurler = Convert.ToBoolean(r["OutsideCurler"]);
			m_Heading = Convert.ToBoolean(r["Heading"]);
			m_MarseilleTurn = Convert.ToBoolean(r["MarseilleTurn"]);
			m_Legend = Convert.ToBoolean(r["Legend"]);
			m_ManMarking = Convert.ToBoolean(r["ManMarking"]);
			m_unknown = Convert.ToBoolean(r["unknown"]);
			m_HeelTrick = Convert.ToBoolean(r["HeelTrick"]);
			m_OneTouchPass = Convert.ToBoolean(r["OneTouchPass"]);
			m_LongRanger = Convert.ToBoolean(r["LongRanger"]);
			m_Imaginary_ClassicPlayer = Convert.ToBoolean(r["Imaginary_ClassicPlayer"]);
            m_StrongerHand = Convert.ToBoolean(r["StrongerHand"]);
			m_IncisiveRun = Convert.ToBoolean(r["IncisiveRun"]);
			m_FirstTimeShot = Convert.ToBoolean(r["FirstTimeShot"]);
			m_KnuckleShot = Convert.ToBoolean(r["KnuckleShot"]);
			m_StrongerFoot = Convert.ToBoolean(r["StrongerFoot"]);
			m_AcrobaticFinishing = Convert.ToBoolean(r["AcrobaticFinishing"]);
			m_Rabona = Convert.ToBoolean(r["Rabona"]);
			m_SuperSub = Convert.ToBoolean(r["SuperSub"]);
			m_TrackBack = Convert.ToBoolean(r["TrackBack"]);
			m_ScissorsFeint = Convert.ToBoolean(r["ScissorsFeint"]);
			m_LongThrow = Convert.ToBoolean(r["LongThrow"]);
			m_GKLongThrow = Convert.ToBoolean(r["GKLongThrow"]);
			m_ScotchMove = Convert.ToBoolean(r["ScotchMove"]);
			m_SpeedingBullet = Convert.ToBoolean(r["SpeedingBullet"]);
			m_LongRangeDrive = Convert.ToBoolean(r["LongRangeDrive"]);
			m_CutBehindTurn = Convert.ToBoolean(r["CutBehindTurn"]);
			m_LongBallExpert = Convert.ToBoolean(r["LongBallExpert"]);
			m_AcrobaticClearance = Convert.ToBoolean(r["AcrobaticClearance"]);
			m_MazingRun = Convert.ToBoolean(r["MazingRun"]);
			m_JapaneseName = r["JapaneseName"] as byte[];
			// ToString on a DBNull cell gives an empty string, so both name fields are non-null
			// after Load.
			m_ShirtName = r["ShirtName"].ToString();
			m_PlayerName = r["PlayerName"].ToString();
			// Created only after every attribute above has been read, so it is handed a fully
			// loaded player.
			m_positions = new positions(this);
			// Must stay last. getoverall reads the attribute fields and RegisteredPosition, so it
			// needs all of them loaded first.
			m_overall = getoverall(m_RegisteredPosition);
		}

		/// <summary>
		/// 链接到某球队，代表这个球队实际使用了该球员信息
		/// </summary>
		/// <param name="team"></param>
		public void PlayFor(Team team)
		{
			// Recreates the list if outside code nulled the public field, so the Add below never
			// runs on null.
			if(m_PlayingForTeams == null)
				m_PlayingForTeams = new TeamList();
			// Compares each entry with ==. Adding a team that is already present returns early, so
			// the list never holds the same team twice.
			foreach(Team t in m_PlayingForTeams)
			{
				if(t == team)
					return;
			}
			m_PlayingForTeams.Add(team);
		}

		/// <summary>
		/// 链接到球员所属国家
		/// </summary>
		/// <param name="countryList">球员所属国家列表</param>
		public void LinkCountry(CountryList countryList)
		{
			// A null list leaves both countries and both nationality ids as they were.
			if(countryList == null)
				return;
			// SearchId results are cast to Country, so the list is expected to hold Country
			// objects. An id not found gives null here.
			m_Country1 = (Country)countryList.SearchId(m_Nationality_1);
			m_Country2 = (Country)countryList.SearchId(m_Nationality_2);
			// Only the first nationality gets a fallback. With an unknown Nationality_1, the first
			// country in the list is used and its Id is written back; an empty list sets the id to
			// 0 and leaves Country1 null. An unknown second nationality leaves Country2 null but
			// keeps m_Nationality_2 unchanged.
			if(m_Country1 == null)
			{
				if(countryList.Count > 0)
				{
					m_Country1 = (Country)countryList[0];
					m_Nationality_1 = m_Country1.Id;
				}
				else
				{
					m_Nationality_1 = 0;
				}
			}

		}

		/// <summary>
		/// 是否效力于某球队
		/// </summary>
		/// <param name="team"></param>
		/// <returns></returns>
		public bool IsPlayingFor(Team team)
		{
			// A null list means no teams, so the answer is false.
			if(m_PlayingForTeams == null)
				return false;
			foreach(Team t in m_PlayingForTeams)
			{
				if(t == team)
					return true;
			}
			return false;
		}

		/// <summary>
		/// 不再效力于某球队
		/// </summary>
		/// <param name="team"></param>
		public void NotPlayFor(Team team)
		{
			if(m_PlayingForTeams == null)
				return;
			// Returns right after Remove, so the loop never moves on over a list it has just
			// changed. A team not in the list, or a null list, does nothing.
			foreach(Team t in m_PlayingForTeams)
			{
				if(t == team)
				{
					m_PlayingForTeams.Remove(team);
					return;
				}
			}
		}

		/// <summary>
		/// 是否自由球员？是/否
		/// </summary>
		/// <returns></returns>
		public bool IsFreeAgent()
		{
			// Counts club teams only. A player listed only with national teams, or with none,
			// still counts as a free agent.
			int clubc = 0;
			if(m_PlayingForTeams != null)
			{
				foreach(Team t in m_PlayingForTeams)
				{
					// Dereferences each entry, so the list must not contain null teams.
					if(!t.IsNationalTeam)
					{
						clubc++;
					}
				}
			}
			return clubc == 0;

		}
		/// <summary>
		/// 是否多俱乐部球员？是/否
		/// </summary>
		/// <returns></returns>
		public bool IsMultiClub()
		{
			// Same count as IsFreeAgent, but true only when the player is listed with two or more
			// non-national teams.
			int clubc = 0;
			if(m_PlayingForTeams != null)
			{
				foreach(Team t in m_PlayingForTeams)
				{
					if(!t.IsNationalTeam)
					{
						clubc++;
					}
				}
			}
			return clubc > 1;
		}

		/// <summary>
		/// 得到该球员小头相文件名
		/// </summary>
		/// <returns></returns>
		public string getminiface()
		{
			// Uses the inherited Id, which the constructor set from PlayerID. Id 1234 gives
			// "common/render/symbol/player/player_1234.dds".
			return getminiface(this.Id);
		}

		static private string getminiface(int val)
		{
			return "common/render/symbol/player/player_" + val.ToString() + ".dds";
		}

		/// <summary>
		/// 计算指定位置的球员总体打分
		/// </summary>
		/// <param name="role">位置</param>
		/// <returns>总体评分</returns>
		public int getoverall(ERole role)
		{
			// Indexed by the rounded average y computed below, as y − 40. It is read only for
			// roles other than goalkeeper.
			double[] mapping = { 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 56, 59, 62, 65, 67, 70, 73, 75, 77, 79, 82, 83, 85, 87, 89, 90, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113 };
			// Stays 0 for any ERole value without a case below. For those roles the result then
			// comes only from the average term w.
			double x = 0;
			// Each branch starts from a constant and adds weighted (attribute − 25) terms. An
			// attribute below 25 therefore subtracts, and x can go negative before it is floored.
			switch (role)
			{
				// Worked example: every attribute at 75 makes each bracket 50. The weights sum to
				// 133, so x = 88 + 6650 = 6738, which scales down to 67, and 67 + 8 = 75.
				case ERole.Central_Forward:
					x = 88;
					x += ((double)m_AttackingProwess - 25) * 31;
					x += ((double)m_BallControl - 25) * 24;
					x += ((double)m_Dribbling - 25) * 14;
					x += ((double)m_Finishing - 25) * 36;
					x += ((double)m_Header - 25) * 3;
					x += ((double)m_KickingPower - 25) * 3;
					x += ((double)m_Speed - 25) * 5;
					x += ((double)m_ExplosivePower - 25) * 5;
					// (PhysicalContact + BodyControl) / 2 is integer division done before the
					// cast, so 75 and 76 give 75. The goalkeeper and average terms below use
					// Math.Floor on doubles, which gives the same result for non-negative sums.
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 9;
					x += ((double)m_Jump - 25) * 3;
					// The next three lines together multiply x by 1374389535 / 2^37 and then floor
					// it. That factor is a hair above 0.01, so a sum of 8800 becomes 88. The same
					// three steps close every role branch below, so change them together or the
					// roles stop agreeing.
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x/32);
					// Every branch ends by adding a small role constant (8, 9 or 10) after the
					// scaling, so that constant moves the rating by whole points.
					x += 8;
					break;
				case ERole.Supporting_Striker:
					x = 88;
					x += ((double)m_AttackingProwess - 25) * 15;
					x += ((double)m_BallControl - 25) * 19;
					x += ((double)m_Dribbling - 25) * 19;
					x += ((double)m_LowPass - 25) * 9;
					x += ((double)m_LoftedPass - 25) * 9;
					x += ((double)m_Finishing - 25) * 14;
					x += ((double)m_KickingPower - 25) * 6;
					x += ((double)m_Speed - 25) * 9;
					x += ((double)m_ExplosivePower - 25) * 22;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 7;
					x += ((double)m_Stamina - 25) * 4;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 9;
					break;
				// Left and right variants share one formula, so both sides of the pitch get the
				// same rating.
				case ERole.Left_Wing_Forward:
				case ERole.Right_Wing_Forwards:
					x = 97;
					x += ((double)m_AttackingProwess - 25) * 17;
					x += ((double)m_BallControl - 25) * 19;
					x += ((double)m_Dribbling - 25) * 22;
					x += ((double)m_LowPass - 25) * 5;
					x += ((double)m_LoftedPass - 25) * 9;
					x += ((double)m_Finishing - 25) * 11;
					x += ((double)m_KickingPower - 25) * 5;
					x += ((double)m_Speed - 25) * 15;
					x += ((double)m_ExplosivePower - 25) * 15;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 6;
					x += ((double)m_Stamina - 25) * 6;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 10;
					break;
				case ERole.Attacking_Midfielder:
					x = 88;
					x += ((double)m_AttackingProwess - 25) * 14;
					x += ((double)m_BallControl - 25) * 24;
					x += ((double)m_Dribbling - 25) * 24;
					x += ((double)m_LowPass - 25) * 22;
					x += ((double)m_LoftedPass - 25) * 14;
					x += ((double)m_Finishing - 25) * 17;
					x += ((double)m_Speed - 25) * 5;
					x += ((double)m_ExplosivePower - 25) * 7;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 5;
					x += ((double)m_Stamina - 25) * 3;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 8;
					break;
				case ERole.Central_Midfielder:
					x = 74;
					x += ((double)m_AttackingProwess - 25) * 5;
					x += ((double)m_BallControl - 25) * 24;
					x += ((double)m_Dribbling - 25) * 24;
					x += ((double)m_LowPass - 25) * 24;
					x += ((double)m_LoftedPass - 25) * 21;
					x += ((double)m_DefensiveProwess - 25) * 3;
					x += ((double)m_Speed - 25) * 4;
					x += ((double)m_ExplosivePower - 25) * 6;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 5;
					x += ((double)m_Stamina - 25) * 17;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 8;
					break;
				// This formula has no physical-contact term. It uses Swerve instead.
				case ERole.Left_Midfielder:
				case ERole.Right_Midfielder:
					x = 106;
					x += ((double)m_AttackingProwess - 25) * 7;
					x += ((double)m_BallControl - 25) * 15;
					x += ((double)m_Dribbling - 25) * 25;
					x += ((double)m_LowPass - 25) * 7;
					x += ((double)m_LoftedPass - 25) * 12;
					x += ((double)m_Swerve - 25) * 4;
					x += ((double)m_Speed - 25) * 24;
					x += ((double)m_ExplosivePower - 25) * 22;
					x += ((double)m_Stamina - 25) * 13;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 8;
					break;
				case ERole.Defensive_Midfielder:
					x = 74;
					x += ((double)m_AttackingProwess - 25) * 7;
					x += ((double)m_BallControl - 25) * 18;
					x += ((double)m_Dribbling - 25) * 15;
					x += ((double)m_LowPass - 25) * 18;
					x += ((double)m_LoftedPass - 25) * 19;
					x += ((double)m_Swerve - 25) * 12;
					x += ((double)m_DefensiveProwess - 25) * 8;
					x += ((double)m_BallWinning - 25) * 4;
					x += ((double)m_Speed - 25) * 3;
					x += ((double)m_ExplosivePower - 25) * 3;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 13;
					x += ((double)m_Jump - 25) * 5;
					x += ((double)m_Stamina - 25) * 14;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 9;
					break;
				case ERole.Left_Back:
				case ERole.Right_Back:
					x = 108;
					x += ((double)m_AttackingProwess - 25) * 6;
					x += ((double)m_BallControl - 25) * 10;
					x += ((double)m_Dribbling - 25) * 14;
					x += ((double)m_LoftedPass - 25) * 14;
					x += ((double)m_DefensiveProwess - 25) * 14;
					x += ((double)m_BallWinning - 25) * 13;
					x += ((double)m_Speed - 25) * 16;
					x += ((double)m_ExplosivePower - 25) * 14;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 12;
					x += ((double)m_Jump - 25) * 12;
					x += ((double)m_Stamina - 25) * 14;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 9;
					break;
				case ERole.Central_Back:
					x = 74;
					x += ((double)m_Header - 25) * 23;
					x += ((double)m_DefensiveProwess - 25) * 26;
					x += ((double)m_BallWinning - 25) * 26;
					x += ((double)m_Speed - 25) * 10;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 20;
					x += ((double)m_Jump - 25) * 20;
					x += ((double)m_Stamina - 25) * 9;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 8;
					break;
				// Only this branch uses the keeper attributes: Goalkeeping with Coverage, and
				// Catching, Clearing and Reflexes, each averaged and floored. Its result is
				// returned directly, without the average-based blend.
				case ERole.Goalkeeper:
					x = 50;
					x += ((double)((m_PhysicalContact + m_BodyControl) / 2) - 25) * 11;
					x += ((double)m_Jump - 25) * 11;
					// Floors the pair average before subtracting 25: Goalkeeping 75 and Coverage
					// 76 give 75, so the term is 50 × 49.
					x += (System.Math.Floor(((double)m_Goalkeeping + m_Coverage) / 2) - 25) * 49;
					x += (System.Math.Floor(((double)m_Catching + m_Clearing + m_Reflexes) / 3) - 25) * 49;
					x *= 1374389535;
					x /= System.Math.Pow(2, 32);
					x = System.Math.Floor(x / 32);
					x += 8;
					break;
			}
			// Sums 19 terms: 15 single attributes and 4 averaged pairs or triples, the same
			// averages the role formulas use.
			double z = 0;
			z += m_AttackingProwess;
			z += m_BallControl;
			z += m_Dribbling;
			z += m_LowPass;
			z += m_LoftedPass;
			z += m_Finishing;
			z += m_PlaceKicking;
			z += m_Swerve;
			z += m_Header;
			z += m_DefensiveProwess;
			z += m_BallWinning;
			z += m_KickingPower;
			z += m_Speed;
			z += m_ExplosivePower;
			z += System.Math.Floor(((double)m_PhysicalContact + m_BodyControl) / 2);
			z += m_Jump;
			z += m_Stamina;
			z += System.Math.Floor(((double)m_Goalkeeping + m_Coverage) / 2);
			z += System.Math.Floor(((double)m_Catching + m_Clearing + m_Reflexes) / 3);
			// Multiplying by 100 here, then adding 50 before the ~0.01 scaling below, makes the
			// division round to nearest instead of truncating.
			z *= 100;
			// 2938661835 / 2^32 is about 0.6842, so the bracket works out to about z × 1.6842 /
			// 32, roughly z / 19. y is the rounded average of the 19 terms: all at 75 gives z =
			// 142500, 7500 + 50, then 75.
			double y =
			System.Math.Floor((((z - z * 2938661835 / System.Math.Pow(2, 32)) / 2 + z * 2938661835 / System.Math.Pow(2, 32)) / 16 + 50) * 1374389535 / System.Math.Pow(2, 32)/32);
			// mapping holds 60 entries, so y must lie between 40 and 99. Any other y throws
			// IndexOutOfRangeException, and that happens even for the goalkeeper branch, which
			// never uses w.
			double w = mapping[(int)y - 40];
			// Non-goalkeepers blend 40% table value with 60% role score, rounded. With y = 75, w
			// is mapping[35] = 87, so (87 × 40 + 75 × 60 + 50) = 8030, which becomes 80.
			if(role != ERole.Goalkeeper)
				return (int)(System.Math.Floor((w * 40 + x * 60 + 50) * 1374389535 / System.Math.Pow(2, 32)/32));
			else
				return (int)(x);
		}

		public override string ToString()
		{
			// Returns the name that Load read, so a player shows as its PlayerName in lists and
			// bound controls.
			return m_PlayerName;
		}
	}
}
