/// <summary>
/// Message identifiers backed by short, so each value must fit in a signed 16-bit range. They are
/// grouped into blocks starting at 1000, 2001, 3001 and 4001, and values within a block are mostly
/// consecutive.
/// </summary>
public enum PID:short {
	//Obsługa połączenia
	Ping=1000,
	Login=1001,
	Logout=1002,
	AfterLogin=1003,	
  InitGUI=1004,
  //Sklep
	Waluta=1010,
	Sklep=1020,
	SklepBuy=1021,
	Items=1022,
  Windows=1023,
  Character=1024,
  CharacterInfo=1025,
  Attacks=1026,
  AttacksInfo=1027,

  // Combat
  CreateBattle=1028,
  Event=1029,
  
  
  //Info świata
  Move=2001,
  Atack=2002,
  Throw=2003,
  Respawn=2004,
  RemoveWO=2005,
  Drag=2006,
  GameLog=2007,
  DragObject=2008,
  UnDragObject=2009,
  AvatarInfo=2010,
  WorldInit=2011,
  woInfo=2012,  
  Chat=2013,
  WorldStat=2014,
  Exp=2015,
  Dopalacze=2016,
  Zdrowie=2017,
  Zegar=2018,
  Destroy=2019,
  TokensToWin=2020,
  Flag=2021,
  Wynik=2022,
  Taunt=2023,
  Gratulacje=2024,
  QuickInfo=2025,
  Premium=2026,
  Animation=2027,
  Promo=2028,
  T1v1Status=2029,
  WynikPro=2030,
  WynikSides=2031,
  F1v1Status=2032,
  Emote=2033,
  WorldInfo = 2034,
  
  //Uzywanie przedmiotów i dopalaczy
  UseItem=3001,
  Passive=3002,
  PlaySound=3003,  
  
  //Przenoszenie miedzy swiatami
  WorldsList=4001,
  WorldEnter=4010,
  WorldExit=4011,
  WorldEvent=4021,
  WorldsListInfo=4022,
  MiniMap=4023, 
  MiniMapStatic=4024,
}
