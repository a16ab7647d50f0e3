using System;
using UnityEngine;
using ProtocolEnums;

namespace Protocols
{
	public class MailCount
	{
		/// <summary>
		/// 0 normal, 1 gatekeeper, 9 mobile leader, 10 arrival notice, 11 expiry notice.
		/// </summary>
		public MailKind m_kind; //메일 종류, 0: 일반 메일, 1: 문지기 메일, 9: 모바일리더 메일 , 10: 우편 도착 알림, 11: 우편 만료 알림
		public int mail_count; //수량
		public DateTime expire_date; //유효기간 (2016-05-11-13:15:32) 강제 만료(삭제)는 -1로 넣어서 보낸다.
	} //public class MailCount {

	//패키지결제 
	public class TotalPriceInfo
	{
		public int total_price_key;
		public int month_price_key;
	}//public class TotalPriceInfo {

	public class AttendanceInfo
	{
		public int idx;
		public int attend_no;              //출석체크 유형
		public string year_month;           //출석정보 년월*
		public int attend_date;             //출석일자*
		public int reward_gold;             //골드
		public int reward_jewelry;          //보석
		public int reward_manastone;        //마나석 보상
		public string reward_gene;          //유전자 정보/종류
		public int reward_count;            //유전자 정보/수량
		public string reward_monster;       //몬스터코드
		public int reward_mon_level;        //몬스터레벨
		public int reward_friendship;       //친목포인트
		public string reward_equip;         //장비 코드
		public string reward_item;          //아이템 코드
		public int reward_item_count;       //아이템 정보/수량
		public string reward_capsule;       //캡슐 상품 번호
	}//public class AttendanceInfo

	//장비 보유 도감
	public class EquipBook
	{
		public long book_idx;
		public string equip_code;
	} //public class EquipBook {
}// namespace Protocols {
