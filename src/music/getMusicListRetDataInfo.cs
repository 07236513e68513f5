/*
 * Holds one music entry's record as it travels over Apache Thrift: catalogue indices, four
 * difficulty values, purchase and pricing codes, media and display settings, and four nested
 * musicProduct store entries. Every property setter raises a matching flag in __isset, and the
 * three methods rely on those flags. Read decodes fields by numeric ID and assigns them through
 * the setters, so every field it decodes is marked present. Write emits only flagged fields, and
 * for string and musicProduct fields only when they are also non-null. A Read-then-Write round
 * trip therefore keeps the same set of fields, and ToString prints that same subset in ID order.
 */
namespace music
{
  /**
   * 음악데이터 리턴 정의
   */
  [System.Serializable]
  public class getMusicListRetDataInfo : Thrift.Protocol.TBase
  {

      /**
       * 음악index
       */
      private int _music_idx;

      /**
       * 음악앨범index
       */
      private int _album_idx;

      /**
       * 장르index
       */
      private int _genre_idx;

      /**
       * 난이도1
       */
      private short _difficulty1;

      /**
       * 난이도2
       */
      private short _difficulty2;

      /**
       * 난이도3
       */
      private short _difficulty3;

      /**
       * 난이도4
       */
      private short _difficulty4;

      /**
       * 구매링크타입
       * 0: 없음  1: 무료곡  2: 엑스트라곡  3: 구매링크 사용  4: 번들 구매 사용
       */
      private short _purchaselink_type;

      /**
       * 본식버전 소모 크레딧 카운트
       */
      private short _credit_cnt;

      /**
       * 소모크레딧 타입
       */
      private short _buy_type;

      /**
       * 무료곡타입
       * 0: 유료  1: 기간 한정 무료  2: 상시 무료
       */
      private short _free_type;

      /**
       * 앨범가격
       */
      private double _price;

      /**
       * 엑스트라 곡여부
       * 0: 일반곡  1: 엑스트라 곡
       */
      private short _is_extra;

      /**
       * 엑스트라 구매타입1
       */
      private short _extra_buy_type1;

      /**
       * 엑스트라 구매가격1
       */
      private long _extra_price1;

      /**
       * 엑스트라 구매타입2
       */
      private short _extra_buy_type2;

      /**
       * 엑스트라 구매가격2
       */
      private long _extra_price2;

      /**
       * 광고시청 횟수
       */
      private int _buy_ad;

      /**
       * 음악파일 버전(안드로이드)
       */
      private int _music_ver;

      /**
       * 음악 BPM
       */
      private double _bpm;

      /**
       * cdn 음원 경로
       */
      private string _cdn_dir;

      /**
       * 트랙종류
       */
      private short _track_type;

      /**
       * 파일종류
       */
      private short _file_type;

      /**
       * 뉴 아이콘 표시 여부
       * 0: 표시없음  1: 신규출시  2: 신규업데이트
       */
      private short _new_status;

      /**
       * 음악데이터 갱신시간
       */
      private int _update_time;

      /**
       * 평균평점
       */
      private double _point_average;

      /**
       * 영상사용 여부
       */
      private short _use_movie;

      /**
       * 영상 재생시작시간
       */
      private int _movie_timing;

      /**
       * 앱스토어 안드로이드 정보
       */
      private musicProduct _music_product_aos;

      /**
       * 앱스토어 IOS 정보
       */
      private musicProduct _music_product_ios;

      /**
       * 번들 안드로이드 정보
       */
      private musicProduct _music_product_aos_pack;

      /**
       * 번들 IOS 정보
       */
      private musicProduct _music_product_ios_pack;

      /**
       * 배경이미지 파일명
       */
      private string _bga_path;

      /**
       * 배경이미지 투명도
       */
      private short _bg_opacity;

    /// <summary>
    /// 음악index
    /// </summary>
    public int Music_idx
    {
      // Returns the stored value whether or not the field was ever set. An unset field reads as 0,
      // so a caller that must tell an absent index from a real 0 has to check __isset.music_idx.
      get
      {
        return _music_idx;
      }
      set
      {
        // The flag is raised even when the value is 0 or unchanged. Assigning _music_idx directly
        // would skip this, leave the flag false, and Write would then drop the field.
        __isset.music_idx = true;
        this._music_idx = value;
      }
    }

    /// <summary>
    /// 음악앨범index
    /// </summary>
    public int Album_idx
    {
      get
      {
        return _album_idx;
      }
      set
      {
        // Works like Music_idx: the setter only raises the flag and stores the value. It does no
        // range check and sends no notification.
        __isset.album_idx = true;
        this._album_idx = value;
      }
    }

    /// <summary>
    /// 장르index
    /// </summary>
    public int Genre_idx
    {
      get
      {
        return _genre_idx;
      }
      set
      {
        // Any int is accepted, including negative values; Read also assigns whatever 32-bit value
        // arrives on field ID 3.
        __isset.genre_idx = true;
        this._genre_idx = value;
      }
    }

    /// <summary>
    /// 난이도1
    /// </summary>
    public short Difficulty1
    {
      get
      {
        return _difficulty1;
      }
      set
      {
        // Each of the four difficulty slots has its own flag. Write can therefore send any subset;
        // for example, if only Difficulty1 and Difficulty3 are set, the output holds IDs 4 and 6
        // and has no 5 or 7.
        __isset.difficulty1 = true;
        this._difficulty1 = value;
      }
    }

    /// <summary>
    /// 난이도2
    /// </summary>
    public short Difficulty2
    {
      get
      {
        return _difficulty2;
      }
      set
      {
        __isset.difficulty2 = true;
        this._difficulty2 = value;
      }
    }

    /// <summary>
    /// 난이도3
    /// </summary>
    public short Difficulty3
    {
      get
      {
        return _difficulty3;
      }
      set
      {
        __isset.difficulty3 = true;
        this._difficulty3 = value;
      }
    }

    /// <summary>
    /// 난이도4
    /// </summary>
    public short Difficulty4
    {
      get
      {
        return _difficulty4;
      }
      set
      {
        __isset.difficulty4 = true;
        this._difficulty4 = value;
      }
    }

    /// <summary>
    /// 구매링크타입
    /// 0: 없음  1: 무료곡  2: 엑스트라곡  3: 구매링크 사용  4: 번들 구매 사용
    /// </summary>
    public short Purchaselink_type
    {
      get
      {
        return _purchaselink_type;
      }
      set
      {
        // The setter does not check the value against the listed codes. A value such as 9 is
        // stored, flagged and written as-is, and Read accepts any 16-bit value on field 8 in the
        // same way.
        __isset.purchaselink_type = true;
        this._purchaselink_type = value;
      }
    }

    /// <summary>
    /// 본식버전 소모 크레딧 카운트
    /// </summary>
    public short Credit_cnt
    {
      get
      {
        return _credit_cnt;
      }
      set
      {
        __isset.credit_cnt = true;
        this._credit_cnt = value;
      }
    }

    /// <summary>
    /// 소모크레딧 타입
    /// </summary>
    public short Buy_type
    {
      get
      {
        return _buy_type;
      }
      set
      {
        __isset.buy_type = true;
        // Stored as a bare 16-bit code; this class gives its values no meaning and does not check
        // them.
        this._buy_type = value;
      }
    }

    /// <summary>
    /// 무료곡타입
    /// 0: 유료  1: 기간 한정 무료  2: 상시 무료
    /// </summary>
    public short Free_type
    {
      get
      {
        return _free_type;
      }
      set
      {
        // As with Purchaselink_type, codes outside the documented set pass through Read, Write and
        // ToString unchanged.
        __isset.free_type = true;
        this._free_type = value;
      }
    }

    /// <summary>
    /// 앨범가격
    /// </summary>
    public double Price
    {
      get
      {
        return _price;
      }
      set
      {
        // Held as a double and written with TType.Double, so fractional amounts survive the wire.
        // Extra_price1 and Extra_price2, by contrast, are 64-bit integers.
        __isset.price = true;
        this._price = value;
      }
    }

    /// <summary>
    /// 엑스트라 곡여부
    /// 0: 일반곡  1: 엑스트라 곡
    /// </summary>
    public short Is_extra
    {
      get
      {
        return _is_extra;
      }
      set
      {
        // Kept as a short rather than a bool, so values other than 0 and 1 are stored and sent
        // unchanged. Callers decide how to read them.
        __isset.is_extra = true;
        this._is_extra = value;
      }
    }

    /// <summary>
    /// 엑스트라 구매타입1
    /// </summary>
    public short Extra_buy_type1
    {
      get
      {
        return _extra_buy_type1;
      }
      set
      {
        __isset.extra_buy_type1 = true;
        this._extra_buy_type1 = value;
      }
    }

    /// <summary>
    /// 엑스트라 구매가격1
    /// </summary>
    public long Extra_price1
    {
      get
      {
        return _extra_price1;
      }
      set
      {
        // A 64-bit integer written with WriteI64. A value above int.MaxValue, such as 3000000000,
        // round-trips intact, while Price is carried as a double.
        __isset.extra_price1 = true;
        this._extra_price1 = value;
      }
    }

    /// <summary>
    /// 엑스트라 구매타입2
    /// </summary>
    public short Extra_buy_type2
    {
      get
      {
        return _extra_buy_type2;
      }
      set
      {
        __isset.extra_buy_type2 = true;
        this._extra_buy_type2 = value;
      }
    }

    /// <summary>
    /// 엑스트라 구매가격2
    /// </summary>
    public long Extra_price2
    {
      get
      {
        return _extra_price2;
      }
      set
      {
        __isset.extra_price2 = true;
        this._extra_price2 = value;
      }
    }

    /// <summary>
    /// 광고시청 횟수
    /// </summary>
    public int Buy_ad
    {
      get
      {
        return _buy_ad;
      }
      set
      {
        // A 32-bit count written with WriteI32; negative values are neither rejected nor clamped.
        __isset.buy_ad = true;
        this._buy_ad = value;
      }
    }

    /// <summary>
    /// 음악파일 버전(안드로이드)
    /// </summary>
    public int Music_ver
    {
      get
      {
        return _music_ver;
      }
      set
      {
        __isset.music_ver = true;
        this._music_ver = value;
      }
    }

    /// <summary>
    /// 음악 BPM
    /// </summary>
    public double Bpm
    {
      get
      {
        return _bpm;
      }
      set
      {
        // A double like Price. ToString formats it through StringBuilder.Append, so the decimal
        // separator follows the current culture.
        __isset.bpm = true;
        this._bpm = value;
      }
    }

    /// <summary>
    /// cdn 음원 경로
    /// </summary>
    public string Cdn_dir
    {
      get
      {
        return _cdn_dir;
      }
      set
      {
        // Assigning null still raises the flag, but Write and ToString also require a non-null
        // value, so a null Cdn_dir is left out of both.
        __isset.cdn_dir = true;
        this._cdn_dir = value;
      }
    }

    /// <summary>
    /// 트랙종류
    /// </summary>
    public short Track_type
    {
      get
      {
        return _track_type;
      }
      set
      {
        __isset.track_type = true;
        this._track_type = value;
      }
    }

    /// <summary>
    /// 파일종류
    /// </summary>
    public short File_type
    {
      get
      {
        return _file_type;
      }
      set
      {
        __isset.file_type = true;
        this._file_type = value;
      }
    }

    /// <summary>
    /// 뉴 아이콘 표시 여부
    /// 0: 표시없음  1: 신규출시  2: 신규업데이트
    /// </summary>
    public short New_status
    {
      get
      {
        return _new_status;
      }
      set
      {
        // The setter does not check the value against the listed codes. A value outside 0 to 2 is
        // stored and written unchanged.
        __isset.new_status = true;
        this._new_status = value;
      }
    }

    /// <summary>
    /// 음악데이터 갱신시간
    /// </summary>
    public int Update_time
    {
      get
      {
        return _update_time;
      }
      set
      {
        // A plain 32-bit integer; nothing here attaches a unit or an epoch to it.
        __isset.update_time = true;
        this._update_time = value;
      }
    }

    /// <summary>
    /// 평균평점
    /// </summary>
    public double Point_average
    {
      get
      {
        return _point_average;
      }
      set
      {
        __isset.point_average = true;
        this._point_average = value;
      }
    }

    /// <summary>
    /// 영상사용 여부
    /// </summary>
    public short Use_movie
    {
      get
      {
        return _use_movie;
      }
      set
      {
        __isset.use_movie = true;
        this._use_movie = value;
      }
    }

    /// <summary>
    /// 영상 재생시작시간
    /// </summary>
    public int Movie_timing
    {
      get
      {
        return _movie_timing;
      }
      set
      {
        // Stored and sent as a 32-bit integer; the code assigns it no time unit.
        __isset.movie_timing = true;
        this._movie_timing = value;
      }
    }

    /// <summary>
    /// 앱스토어 안드로이드 정보
    /// </summary>
    public musicProduct Music_product_aos
    {
      get
      {
        return _music_product_aos;
      }
      set
      {
        // Stores the reference as given. Later changes made to that musicProduct object through
        // another reference show up in this record's Write and ToString output.
        __isset.music_product_aos = true;
        this._music_product_aos = value;
      }
    }

    /// <summary>
    /// 앱스토어 IOS 정보
    /// </summary>
    public musicProduct Music_product_ios
    {
      get
      {
        return _music_product_ios;
      }
      set
      {
        // Same reference semantics as Music_product_aos. A null assignment raises the flag, but
        // Write and ToString skip the field.
        __isset.music_product_ios = true;
        this._music_product_ios = value;
      }
    }

    /// <summary>
    /// 번들 안드로이드 정보
    /// </summary>
    public musicProduct Music_product_aos_pack
    {
      get
      {
        return _music_product_aos_pack;
      }
      set
      {
        // Raises the flag on any assignment. Read replaces this reference with a fresh
        // musicProduct whenever field 31 arrives as a struct.
        __isset.music_product_aos_pack = true;
        this._music_product_aos_pack = value;
      }
    }

    /// <summary>
    /// 번들 IOS 정보
    /// </summary>
    public musicProduct Music_product_ios_pack
    {
      get
      {
        return _music_product_ios_pack;
      }
      set
      {
        // The last of the four nested store entries. All four are written only when both flagged
        // and non-null.
        __isset.music_product_ios_pack = true;
        this._music_product_ios_pack = value;
      }
    }

    /// <summary>
    /// 배경이미지 파일명
    /// </summary>
    public string Bga_path
    {
      get
      {
        return _bga_path;
      }
      set
      {
        // Same null rule as Cdn_dir: the flag alone is not enough for the path to be written or
        // printed.
        __isset.bga_path = true;
        this._bga_path = value;
      }
    }

    /// <summary>
    /// 배경이미지 투명도
    /// </summary>
    public short Bg_opacity
    {
      get
      {
        return _bg_opacity;
      }
      set
      {
        // Any short is accepted; the setter does not clamp it to an opacity range.
        __isset.bg_opacity = true;
        this._bg_opacity = value;
      }
    }


    /// <summary>
    /// A public mutable struct field, so callers can change flags in place, for example
    /// `__isset.price = false`. Clearing a flag drops that field from Write and ToString while the
    /// stored value stays.
    /// </summary>
    public Isset __isset;
    /// <summary>
    /// Has one boolean per data field, named after it. Every flag starts false, so a new instance
    /// reports no field as present.
    /// </summary>
    [System.Serializable]
    public struct Isset {
      public bool music_idx;
      public bool album_idx;
      public bool genre_idx;
      public bool difficulty1;
      public bool difficulty2;
      public bool difficulty3;
      public bool difficulty4;
      public bool purchaselink_type;
      public bool credit_cnt;
      public bool buy_type;
      public bool free_type;
      public bool price;
      public bool is_extra;
      public bool extra_buy_type1;
      public bool extra_price1;
      public bool extra_buy_type2;
      public bool extra_price2;
      public bool buy_ad;
      public bool music_ver;
      public bool bpm;
      public bool cdn_dir;
      public bool track_type;
      public bool file_type;
      public bool new_status;
      public bool update_time;
      public bool point_average;
      public bool use_movie;
      public bool movie_timing;
      public bool music_product_aos;
      public bool music_product_ios;
      public bool music_product_aos_pack;
      public bool music_product_ios_pack;
      public bool bga_path;
      public bool bg_opacity;
    }

    /// <summary>
    /// Leaves numbers at 0, strings and musicProduct references at null, and all __isset flags
    /// false. Write on a fresh instance therefore emits only the struct begin, the stop marker and
    /// the struct end.
    /// </summary>
    public getMusicListRetDataInfo() {
    }

    /// <summary>
    /// Fills this instance from the protocol, one field header at a time, until the stop marker.
    /// Read does not reset the instance first, so fields absent from the input keep their earlier
    /// values and flags. Reusing an object merges the new data into the old.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts this struct on the protocol's nesting depth, so the nested musicProduct reads below
      // add to the same count. The finally block takes it back off even when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        // Loops until the stop marker. Fields can arrive in any order, and a repeated ID simply
        // runs its setter again, so the last occurrence wins.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // A Stop header carries no ID or value. Breaking here is what ends the loop; Write
          // produces this marker with WriteFieldStop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatches on the numeric field ID rather than the name. IDs 1 to 34 match the IDs
          // Write assigns, so changing an ID on one side alone breaks the round trip.
          switch (field.ID)
          {
            case 1:
              // The wire type must match the expected type as well as the ID. For example, an I64
              // arriving on ID 1 is not narrowed to int; it goes to the skip branch below.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_idx = iprot.ReadI32();
              } else { 
                // Consumes the mismatched value without storing it. Music_idx and its flag keep
                // whatever they held before, and the stream stays aligned for the next field
                // header.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Album_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Genre_idx = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Difficulty1 = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Difficulty2 = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Difficulty3 = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Difficulty4 = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Purchaselink_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Credit_cnt = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Buy_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Free_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.Double) {
                Price = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Is_extra = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Extra_buy_type1 = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              // Reads the full 64-bit value into Extra_price1; an I32 on this ID would be skipped,
              // not widened.
              if (field.Type == Thrift.Protocol.TType.I64) {
                Extra_price1 = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Extra_buy_type2 = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 17:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Extra_price2 = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 18:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Buy_ad = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 19:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Music_ver = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.Double) {
                Bpm = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 21:
              // ReadString can produce an empty string, which is non-null, so an empty Cdn_dir is
              // later written back. Only null is dropped by Write.
              if (field.Type == Thrift.Protocol.TType.String) {
                Cdn_dir = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 22:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Track_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 23:
              if (field.Type == Thrift.Protocol.TType.I16) {
                File_type = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 24:
              if (field.Type == Thrift.Protocol.TType.I16) {
                New_status = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 25:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Update_time = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 26:
              if (field.Type == Thrift.Protocol.TType.Double) {
                Point_average = iprot.ReadDouble();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 27:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Use_movie = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 28:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Movie_timing = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 29:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new musicProduct replaces any existing reference before it reads itself from
                // the same protocol. Another holder of the old object keeps the old data.
                Music_product_aos = new musicProduct();
                // The nested Read consumes everything up to its own stop marker, leaving the
                // protocol positioned for this loop's ReadFieldEnd.
                Music_product_aos.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 30:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Music_product_ios = new musicProduct();
                Music_product_ios.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 31:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Music_product_aos_pack = new musicProduct();
                Music_product_aos_pack.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 32:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Music_product_ios_pack = new musicProduct();
                Music_product_ios_pack.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 33:
              if (field.Type == Thrift.Protocol.TType.String) {
                Bga_path = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 34:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Bg_opacity = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs, for example 35 from a sender with more fields, are consumed and
            // discarded, so they do not appear in a later Write.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes every field header, whether the field was stored or skipped, so the protocol's
          // field bookkeeping stays paired.
          iprot.ReadFieldEnd();
        }
        // Reached only through the stop marker. If a read throws mid-way, the fields already
        // assigned stay set on this instance.
        iprot.ReadStructEnd();
      }
      finally
      {
        // Runs on both success and exception, so a failed read does not leave the depth counter
        // raised on a protocol that is reused.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Encodes the flagged fields in ascending ID order, followed by a stop marker. Write does not
    /// change the instance, and it never checks that any field is present, so an empty record is
    /// valid output.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      // Tracks nesting depth the same way Read does, covering the nested musicProduct writes
      // below.
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; whether it is written is up to the protocol,
        // while Read matches fields by ID.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("getMusicListRetDataInfo");
        oprot.WriteStructBegin(struc);
        // One TField object is reused for every field. Name, Type and ID are all reassigned before
        // each WriteFieldBegin, so no value carries over from the previous field.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Value-typed fields need only their flag. A flagged 0 is still written, which is how an
        // explicit zero differs from an absent field.
        if (__isset.music_idx) {
          field.Name = "music_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.album_idx) {
          field.Name = "album_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Album_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.genre_idx) {
          field.Name = "genre_idx";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Genre_idx);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty1) {
          field.Name = "difficulty1";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Difficulty1);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty2) {
          field.Name = "difficulty2";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Difficulty2);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty3) {
          field.Name = "difficulty3";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Difficulty3);
          oprot.WriteFieldEnd();
        }
        if (__isset.difficulty4) {
          field.Name = "difficulty4";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Difficulty4);
          oprot.WriteFieldEnd();
        }
        if (__isset.purchaselink_type) {
          field.Name = "purchaselink_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Purchaselink_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.credit_cnt) {
          field.Name = "credit_cnt";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Credit_cnt);
          oprot.WriteFieldEnd();
        }
        if (__isset.buy_type) {
          field.Name = "buy_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Buy_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.free_type) {
          field.Name = "free_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Free_type);
          oprot.WriteFieldEnd();
        }
        // Written with TType.Double to match the type check in Read; changing one without the
        // other sends ID 12 into Read's skip branch.
        if (__isset.price) {
          field.Name = "price";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Price);
          oprot.WriteFieldEnd();
        }
        if (__isset.is_extra) {
          field.Name = "is_extra";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Is_extra);
          oprot.WriteFieldEnd();
        }
        if (__isset.extra_buy_type1) {
          field.Name = "extra_buy_type1";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Extra_buy_type1);
          oprot.WriteFieldEnd();
        }
        if (__isset.extra_price1) {
          field.Name = "extra_price1";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Extra_price1);
          oprot.WriteFieldEnd();
        }
        if (__isset.extra_buy_type2) {
          field.Name = "extra_buy_type2";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Extra_buy_type2);
          oprot.WriteFieldEnd();
        }
        if (__isset.extra_price2) {
          field.Name = "extra_price2";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Extra_price2);
          oprot.WriteFieldEnd();
        }
        if (__isset.buy_ad) {
          field.Name = "buy_ad";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 18;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Buy_ad);
          oprot.WriteFieldEnd();
        }
        if (__isset.music_ver) {
          field.Name = "music_ver";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 19;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Music_ver);
          oprot.WriteFieldEnd();
        }
        if (__isset.bpm) {
          field.Name = "bpm";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Bpm);
          oprot.WriteFieldEnd();
        }
        // Reference-typed fields need both a true flag and a non-null value. This keeps
        // WriteString from receiving null when the property was set to null.
        if (Cdn_dir != null && __isset.cdn_dir) {
          field.Name = "cdn_dir";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 21;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Cdn_dir);
          oprot.WriteFieldEnd();
        }
        if (__isset.track_type) {
          field.Name = "track_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 22;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Track_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.file_type) {
          field.Name = "file_type";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 23;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(File_type);
          oprot.WriteFieldEnd();
        }
        if (__isset.new_status) {
          field.Name = "new_status";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 24;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(New_status);
          oprot.WriteFieldEnd();
        }
        if (__isset.update_time) {
          field.Name = "update_time";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 25;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Update_time);
          oprot.WriteFieldEnd();
        }
        if (__isset.point_average) {
          field.Name = "point_average";
          field.Type = Thrift.Protocol.TType.Double;
          field.ID = 26;
          oprot.WriteFieldBegin(field);
          oprot.WriteDouble(Point_average);
          oprot.WriteFieldEnd();
        }
        if (__isset.use_movie) {
          field.Name = "use_movie";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 27;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Use_movie);
          oprot.WriteFieldEnd();
        }
        if (__isset.movie_timing) {
          field.Name = "movie_timing";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 28;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Movie_timing);
          oprot.WriteFieldEnd();
        }
        // The nested struct is written between this field's begin and end, using the same protocol
        // and depth counter.
        if (Music_product_aos != null && __isset.music_product_aos) {
          field.Name = "music_product_aos";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 29;
          oprot.WriteFieldBegin(field);
          // Delegates the nested encoding to musicProduct.Write, which writes its own fields and
          // stop marker.
          Music_product_aos.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Music_product_ios != null && __isset.music_product_ios) {
          field.Name = "music_product_ios";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 30;
          oprot.WriteFieldBegin(field);
          Music_product_ios.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Music_product_aos_pack != null && __isset.music_product_aos_pack) {
          field.Name = "music_product_aos_pack";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 31;
          oprot.WriteFieldBegin(field);
          Music_product_aos_pack.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Music_product_ios_pack != null && __isset.music_product_ios_pack) {
          field.Name = "music_product_ios_pack";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 32;
          oprot.WriteFieldBegin(field);
          Music_product_ios_pack.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Bga_path != null && __isset.bga_path) {
          field.Name = "bga_path";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 33;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Bga_path);
          oprot.WriteFieldEnd();
        }
        if (__isset.bg_opacity) {
          field.Name = "bg_opacity";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 34;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Bg_opacity);
          oprot.WriteFieldEnd();
        }
        // The terminator that Read's loop waits for; without it a reader would go on reading the
        // next bytes as field headers.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter even when a nested Write throws partway through the output.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Builds a one-line summary that lists the same fields Write would emit, in the same order.
    /// For example, with only Music_idx = 5 and Bpm = 120.5 set, it yields
    /// "getMusicListRetDataInfo(Music_idx: 5, Bpm: 120.5)" under a culture that uses a point as the
    /// decimal separator.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("getMusicListRetDataInfo(");
      // Tracks whether anything has been appended yet, so a separator goes before every field
      // except the first printed one, whichever that turns out to be.
      bool __first = true;
      if (__isset.music_idx) {
        // The check comes before __first is cleared. Reversing these two steps would put a leading
        // ", " before the first field.
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_idx: ");
        __sb.Append(Music_idx);
      }
      if (__isset.album_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Album_idx: ");
        __sb.Append(Album_idx);
      }
      if (__isset.genre_idx) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Genre_idx: ");
        __sb.Append(Genre_idx);
      }
      if (__isset.difficulty1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty1: ");
        __sb.Append(Difficulty1);
      }
      if (__isset.difficulty2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty2: ");
        __sb.Append(Difficulty2);
      }
      if (__isset.difficulty3) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty3: ");
        __sb.Append(Difficulty3);
      }
      if (__isset.difficulty4) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Difficulty4: ");
        __sb.Append(Difficulty4);
      }
      if (__isset.purchaselink_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Purchaselink_type: ");
        __sb.Append(Purchaselink_type);
      }
      if (__isset.credit_cnt) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Credit_cnt: ");
        __sb.Append(Credit_cnt);
      }
      if (__isset.buy_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_type: ");
        __sb.Append(Buy_type);
      }
      if (__isset.free_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Free_type: ");
        __sb.Append(Free_type);
      }
      if (__isset.price) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Price: ");
        // Append(double) formats with the current culture, so the same Price can print as 1.5 or
        // 1,5 depending on the thread.
        __sb.Append(Price);
      }
      if (__isset.is_extra) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Is_extra: ");
        __sb.Append(Is_extra);
      }
      if (__isset.extra_buy_type1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Extra_buy_type1: ");
        __sb.Append(Extra_buy_type1);
      }
      if (__isset.extra_price1) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Extra_price1: ");
        __sb.Append(Extra_price1);
      }
      if (__isset.extra_buy_type2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Extra_buy_type2: ");
        __sb.Append(Extra_buy_type2);
      }
      if (__isset.extra_price2) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Extra_price2: ");
        __sb.Append(Extra_price2);
      }
      if (__isset.buy_ad) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Buy_ad: ");
        __sb.Append(Buy_ad);
      }
      if (__isset.music_ver) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_ver: ");
        __sb.Append(Music_ver);
      }
      if (__isset.bpm) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bpm: ");
        __sb.Append(Bpm);
      }
      // Uses the same non-null-and-flagged rule as Write, so an unprinted string means it would
      // not have been written either.
      if (Cdn_dir != null && __isset.cdn_dir) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Cdn_dir: ");
        __sb.Append(Cdn_dir);
      }
      if (__isset.track_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Track_type: ");
        __sb.Append(Track_type);
      }
      if (__isset.file_type) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("File_type: ");
        __sb.Append(File_type);
      }
      if (__isset.new_status) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("New_status: ");
        __sb.Append(New_status);
      }
      if (__isset.update_time) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Update_time: ");
        __sb.Append(Update_time);
      }
      if (__isset.point_average) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Point_average: ");
        __sb.Append(Point_average);
      }
      if (__isset.use_movie) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Use_movie: ");
        __sb.Append(Use_movie);
      }
      if (__isset.movie_timing) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Movie_timing: ");
        __sb.Append(Movie_timing);
      }
      if (Music_product_aos != null && __isset.music_product_aos) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_product_aos: ");
        // Append(object) calls the nested musicProduct's ToString, so its own field list appears
        // inline here.
        __sb.Append(Music_product_aos);
      }
      if (Music_product_ios != null && __isset.music_product_ios) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_product_ios: ");
        __sb.Append(Music_product_ios);
      }
      if (Music_product_aos_pack != null && __isset.music_product_aos_pack) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_product_aos_pack: ");
        __sb.Append(Music_product_aos_pack);
      }
      if (Music_product_ios_pack != null && __isset.music_product_ios_pack) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Music_product_ios_pack: ");
        __sb.Append(Music_product_ios_pack);
      }
      if (Bga_path != null && __isset.bga_path) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bga_path: ");
        __sb.Append(Bga_path);
      }
      if (__isset.bg_opacity) {
        if(!__first) { __sb.Append(", "); }
        __first = false;
        __sb.Append("Bg_opacity: ");
        __sb.Append(Bg_opacity);
      }
      // With no field set, the output is just the type name followed by empty parentheses.
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
