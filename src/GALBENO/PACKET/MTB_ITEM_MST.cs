namespace GALBENO.PACKET
{
    /// <summary>
    /// Item master row; what the three item_value fields mean depends on item_kind.
    /// </summary>
    public class MTB_ITEM_MST
    {
        public MTB_ITEM_MST() { }
        /// <summary>
        /// 데이터 버전
        /// </summary>
        public int version { get; set; }
        /// <summary>
        /// 아이템 번호
        /// </summary>
        public int item_idx { get; set; }
        /// <summary>
        /// 이미지 번호
        /// </summary>
        public int item_image { get; set; }
        /// <summary>
        /// 아이템 종류
        /// 90001 : 포션
        /// 90002 : 부스팅
        /// 90003 : AI 크루
        /// 90004 : 유료 다이아
        /// 90005 : 타임 머니
        /// 90006 : 골드
        /// 90007 : 랜덤 뽑기
        /// 90008 : 코스튬 랜덤
        /// 90009 : 특정 래벨 올려주는 권한 스킬
        /// 90010 : 코스튬 뽑기권
        /// 90020 : 재화 상점 
        /// 90021 : 패키지
        /// 90030 : 리그전 돋보기
        /// 90031 : 리그전 정답
        /// 90032 : 리그전 오답
        /// </summary>
        public eITEM_SUB_CATE item_kind { get; set; }
        public int item_name_pack_v { get; set; }
        public int item_explain_pack_v { get; set; }
        public int item_value_1 { get; set; }
        public int item_value_2 { get; set; }
        public int item_value_3 { get; set; }
    }
}
