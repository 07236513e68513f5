using System;
using System.Text;
using Thrift;

using Thrift.Protocol;
using Thrift.Transport;

namespace store
{
  /// <summary>
  /// 스토어 목록
  /// </summary>
  #if !SILVERLIGHT
  [Serializable]
  #endif

    public class storeListRetDataInfo : TBase
    {
        private int _idx;
        private short _store_type;
        private int _music_idx;
        private string _banner_img_url;
        private string _location_url;
        private int _album_idx;
        private string _difficulty1;
        private string _difficulty2;
        private string _difficulty3;
        private short _buy_type;
        private short _buy_ad;
        private double _price;
        private string _cdn_dir;
        private short _new_status;
        private short _share_game1;
        private short _share_game2;
        private short _share_game3;
        private short _share_game4;
        private short _share_game5;
        private short _share_game6;
        private short _share_game7;
        private short _share_game8;
        private short _share_game9;
        private string _music_title;
        private string _artist;
        private string _songwriter;
        private string _lyricist;
        private string _description;

        /// <summary>
        /// 스토어 아이템의 아이디
        /// </summary>
        public int Idx
        {
            get
            {
                return _idx;
            }
            set
            {
                __isset.idx = true;
                this._idx = value;
            }
        }

        /// <summary>
        /// 스토어 항목 구분(1:음원, 2: 앨범)
        /// </summary>
        public short Store_type
        {
            get
            {
                return _store_type;
            }
            set
            {
                __isset.store_type = true;
                this._store_type = value;
            }
        }

        /// <summary>
        /// 스토어 항목구분이 음원일 경우 음원 아이디
        /// </summary>
        public int Music_idx
        {
            get
            {
                return _music_idx;
            }
            set
            {
                __isset.music_idx = true;
                this._music_idx = value;
            }
        }

        public string Banner_img_url
        {
            get
            {
                return _banner_img_url;
            }
            set
            {
                __isset.banner_img_url = true;
                this._banner_img_url = value;
            }
        }

        public string Location_url
        {
            get
            {
                return _location_url;
            }
            set
            {
                __isset.location_url = true;
                this._location_url = value;
            }
        }

        /// <summary>
        /// 스토어 항목구분이 앨범일 경우 앨범 아이디
        /// </summary>
        public int Album_idx
        {
            get
            {
                return _album_idx;
            }
            set
            {
                __isset.album_idx = true;
                this._album_idx = value;
            }
        }

        public string Difficulty1
        {
            get
            {
                return _difficulty1;
            }
            set
            {
                __isset.difficulty1 = true;
                this._difficulty1 = value;
            }
        }

        public string Difficulty2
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

        public string Difficulty3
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
        /// 현금으로 결재 할때 = 2,  인앱 구매(구글플레이,앱스토어 )로 결제할 경우  = 1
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
                this._buy_type = value;
            }
        }

        /// <summary>
        /// 광고 시청시 다운  가능여부(광고 시청 가능한 경우 :1,  불가능한 경우  :  0
        /// </summary>
        public short Buy_ad
        {
            get
            {
                return _buy_ad;
            }
            set
            {
                __isset.buy_ad = true;
                this._buy_ad = value;
            }
        }

        /// <summary>
        /// 현금 결재시 가격
        /// </summary>
        public double Price
        {
            get
            {
                return _price;
            }
            set
            {
                __isset.price = true;
                this._price = value;
            }
        }

        public string Cdn_dir
        {
            get
            {
                return _cdn_dir;
            }
            set
            {
                __isset.cdn_dir = true;
                this._cdn_dir = value;
            }
        }

        /// <summary>
        /// 신규여부
        /// </summary>
        public short New_status
        {
            get
            {
                return _new_status;
            }
            set
            {
                __isset.new_status = true;
                this._new_status = value;
            }
        }

        /// <summary>
        /// 게임 보유 할인율(게임 코드 1 에 해당되는 할인율)
        /// </summary>
        public short Share_game1
        {
            get
            {
                return _share_game1;
            }
            set
            {
                __isset.share_game1 = true;
                this._share_game1 = value;
            }
        }

        public short Share_game2
        {
            get
            {
                return _share_game2;
            }
            set
            {
                __isset.share_game2 = true;
                this._share_game2 = value;
            }
        }

        public short Share_game3
        {
            get
            {
                return _share_game3;
            }
            set
            {
                __isset.share_game3 = true;
                this._share_game3 = value;
            }
        }

        public short Share_game4
        {
            get
            {
                return _share_game4;
            }
            set
            {
                __isset.share_game4 = true;
                this._share_game4 = value;
            }
        }

        public short Share_game5
        {
            get
            {
                return _share_game5;
            }
            set
            {
                __isset.share_game5 = true;
                this._share_game5 = value;
            }
        }

        public short Share_game6
        {
            get
            {
                return _share_game6;
            }
            set
            {
                __isset.share_game6 = true;
                this._share_game6 = value;
            }
        }

        public short Share_game7
        {
            get
            {
                return _share_game7;
            }
            set
            {
                __isset.share_game7 = true;
                this._share_game7 = value;
            }
        }

        public short Share_game8
        {
            get
            {
                return _share_game8;
            }
            set
            {
                __isset.share_game8 = true;
                this._share_game8 = value;
            }
        }

        public short Share_game9
        {
            get
            {
                return _share_game9;
            }
            set
            {
                __isset.share_game9 = true;
                this._share_game9 = value;
            }
        }

        /// <summary>
        /// 음원 또는 앨범 제목
        /// </summary>
        public string Music_title
        {
            get
            {
                return _music_title;
            }
            set
            {
                __isset.music_title = true;
                this._music_title = value;
            }
        }

        /// <summary>
        /// 음원 또는 앨범 아티스트 명
        /// </summary>
        public string Artist
        {
            get
            {
                return _artist;
            }
            set
            {
                __isset.artist = true;
                this._artist = value;
            }
        }

        /// <summary>
        /// 작곡가
        /// </summary>
        public string Songwriter
        {
            get
            {
                return _songwriter;
            }
            set
            {
                __isset.songwriter = true;
                this._songwriter = value;
            }
        }

        /// <summary>
        /// 작사가
        /// </summary>
        public string Lyricist
        {
            get
            {
                return _lyricist;
            }
            set
            {
                __isset.lyricist = true;
                this._lyricist = value;
            }
        }

        /// <summary>
        /// 곡 설명
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                __isset.description = true;
                this._description = value;
            }
        }

        public Isset __isset;
        #if !SILVERLIGHT
        [Serializable]
        #endif
        public struct Isset {
            public bool idx;
            public bool store_type;
            public bool music_idx;
            public bool banner_img_url;
            public bool location_url;
            public bool album_idx;
            public bool difficulty1;
            public bool difficulty2;
            public bool difficulty3;
            public bool buy_type;
            public bool buy_ad;
            public bool price;
            public bool cdn_dir;
            public bool new_status;
            public bool share_game1;
            public bool share_game2;
            public bool share_game3;
            public bool share_game4;
            public bool share_game5;
            public bool share_game6;
            public bool share_game7;
            public bool share_game8;
            public bool share_game9;
            public bool music_title;
            public bool artist;
            public bool songwriter;
            public bool lyricist;
            public bool description;
        }

        public storeListRetDataInfo() {
        }

        public void Read (TProtocol iprot)
        {
            iprot.IncrementRecursionDepth();
            try
            {
                TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.I32) {
                                Idx = iprot.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.I16) {
                                Store_type = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.I32) {
                                Music_idx = iprot.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == TType.String) {
                                Banner_img_url = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == TType.String) {
                                Location_url = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == TType.I32) {
                                Album_idx = iprot.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 7:
                            if (field.Type == TType.String) {
                                Difficulty1 = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 8:
                            if (field.Type == TType.String) {
                                Difficulty2 = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 9:
                            if (field.Type == TType.String) {
                                Difficulty3 = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 10:
                            if (field.Type == TType.I16) {
                                Buy_type = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 11:
                            if (field.Type == TType.I16) {
                                Buy_ad = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 12:
                            if (field.Type == TType.Double) {
                                Price = iprot.ReadDouble();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 13:
                            if (field.Type == TType.String) {
                                Cdn_dir = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 14:
                            if (field.Type == TType.I16) {
                                New_status = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 15:
                            if (field.Type == TType.I16) {
                                Share_game1 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 16:
                            if (field.Type == TType.I16) {
                                Share_game2 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 17:
                            if (field.Type == TType.I16) {
                                Share_game3 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 18:
                            if (field.Type == TType.I16) {
                                Share_game4 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 19:
                            if (field.Type == TType.I16) {
                                Share_game5 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 20:
                            if (field.Type == TType.I16) {
                                Share_game6 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 21:
                            if (field.Type == TType.I16) {
                                Share_game7 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 22:
                            if (field.Type == TType.I16) {
                                Share_game8 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 23:
                            if (field.Type == TType.I16) {
                                Share_game9 = iprot.ReadI16();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 24:
                            if (field.Type == TType.String) {
                                Music_title = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 25:
                            if (field.Type == TType.String) {
                                Artist = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 26:
                            if (field.Type == TType.String) {
                                Songwriter = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 27:
                            if (field.Type == TType.String) {
                                Lyricist = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 28:
                            if (field.Type == TType.String) {
                                Description = iprot.ReadString();
                            } else { 
                                TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default: 
                            TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    iprot.ReadFieldEnd();
                }
                iprot.ReadStructEnd();
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }

        public void Write(TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("storeListRetDataInfo");
                oprot.WriteStructBegin(struc);
                TField field = new TField();
                if (__isset.idx) {
                    field.Name = "idx";
                    field.Type = TType.I32;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Idx);
                    oprot.WriteFieldEnd();
                }
                if (__isset.store_type) {
                    field.Name = "store_type";
                    field.Type = TType.I16;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Store_type);
                    oprot.WriteFieldEnd();
                }
                if (__isset.music_idx) {
                    field.Name = "music_idx";
                    field.Type = TType.I32;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Music_idx);
                    oprot.WriteFieldEnd();
                }
                if (Banner_img_url != null && __isset.banner_img_url) {
                    field.Name = "banner_img_url";
                    field.Type = TType.String;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Banner_img_url);
                    oprot.WriteFieldEnd();
                }
                if (Location_url != null && __isset.location_url) {
                    field.Name = "location_url";
                    field.Type = TType.String;
                    field.ID = 5;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Location_url);
                    oprot.WriteFieldEnd();
                }
                if (__isset.album_idx) {
                    field.Name = "album_idx";
                    field.Type = TType.I32;
                    field.ID = 6;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(Album_idx);
                    oprot.WriteFieldEnd();
                }
                if (Difficulty1 != null && __isset.difficulty1) {
                    field.Name = "difficulty1";
                    field.Type = TType.String;
                    field.ID = 7;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Difficulty1);
                    oprot.WriteFieldEnd();
                }
                if (Difficulty2 != null && __isset.difficulty2) {
                    field.Name = "difficulty2";
                    field.Type = TType.String;
                    field.ID = 8;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Difficulty2);
                    oprot.WriteFieldEnd();
                }
                if (Difficulty3 != null && __isset.difficulty3) {
                    field.Name = "difficulty3";
                    field.Type = TType.String;
                    field.ID = 9;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Difficulty3);
                    oprot.WriteFieldEnd();
                }
                if (__isset.buy_type) {
                    field.Name = "buy_type";
                    field.Type = TType.I16;
                    field.ID = 10;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Buy_type);
                    oprot.WriteFieldEnd();
                }
                if (__isset.buy_ad) {
                    field.Name = "buy_ad";
                    field.Type = TType.I16;
                    field.ID = 11;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Buy_ad);
                    oprot.WriteFieldEnd();
                }
                if (__isset.price) {
                    field.Name = "price";
                    field.Type = TType.Double;
                    field.ID = 12;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteDouble(Price);
                    oprot.WriteFieldEnd();
                }
                if (Cdn_dir != null && __isset.cdn_dir) {
                    field.Name = "cdn_dir";
                    field.Type = TType.String;
                    field.ID = 13;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Cdn_dir);
                    oprot.WriteFieldEnd();
                }
                if (__isset.new_status) {
                    field.Name = "new_status";
                    field.Type = TType.I16;
                    field.ID = 14;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(New_status);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game1) {
                    field.Name = "share_game1";
                    field.Type = TType.I16;
                    field.ID = 15;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game1);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game2) {
                    field.Name = "share_game2";
                    field.Type = TType.I16;
                    field.ID = 16;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game2);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game3) {
                    field.Name = "share_game3";
                    field.Type = TType.I16;
                    field.ID = 17;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game3);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game4) {
                    field.Name = "share_game4";
                    field.Type = TType.I16;
                    field.ID = 18;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game4);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game5) {
                    field.Name = "share_game5";
                    field.Type = TType.I16;
                    field.ID = 19;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game5);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game6) {
                    field.Name = "share_game6";
                    field.Type = TType.I16;
                    field.ID = 20;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game6);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game7) {
                    field.Name = "share_game7";
                    field.Type = TType.I16;
                    field.ID = 21;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game7);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game8) {
                    field.Name = "share_game8";
                    field.Type = TType.I16;
                    field.ID = 22;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game8);
                    oprot.WriteFieldEnd();
                }
                if (__isset.share_game9) {
                    field.Name = "share_game9";
                    field.Type = TType.I16;
                    field.ID = 23;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(Share_game9);
                    oprot.WriteFieldEnd();
                }
                if (Music_title != null && __isset.music_title) {
                    field.Name = "music_title";
                    field.Type = TType.String;
                    field.ID = 24;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Music_title);
                    oprot.WriteFieldEnd();
                }
                if (Artist != null && __isset.artist) {
                    field.Name = "artist";
                    field.Type = TType.String;
                    field.ID = 25;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Artist);
                    oprot.WriteFieldEnd();
                }
                if (Songwriter != null && __isset.songwriter) {
                    field.Name = "songwriter";
                    field.Type = TType.String;
                    field.ID = 26;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Songwriter);
                    oprot.WriteFieldEnd();
                }
                if (Lyricist != null && __isset.lyricist) {
                    field.Name = "lyricist";
                    field.Type = TType.String;
                    field.ID = 27;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Lyricist);
                    oprot.WriteFieldEnd();
                }
                if (Description != null && __isset.description) {
                    field.Name = "description";
                    field.Type = TType.String;
                    field.ID = 28;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteString(Description);
                    oprot.WriteFieldEnd();
                }
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

        public override string ToString() {
            StringBuilder __sb = new StringBuilder("storeListRetDataInfo(");
            bool __first = true;
            if (__isset.idx) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Idx: ");
                __sb.Append(Idx);
            }
            if (__isset.store_type) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Store_type: ");
                __sb.Append(Store_type);
            }
            if (__isset.music_idx) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Music_idx: ");
                __sb.Append(Music_idx);
            }
            if (Banner_img_url != null && __isset.banner_img_url) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Banner_img_url: ");
                __sb.Append(Banner_img_url);
            }
            if (Location_url != null && __isset.location_url) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Location_url: ");
                __sb.Append(Location_url);
            }
            if (__isset.album_idx) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Album_idx: ");
                __sb.Append(Album_idx);
            }
            if (Difficulty1 != null && __isset.difficulty1) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Difficulty1: ");
                __sb.Append(Difficulty1);
            }
            if (Difficulty2 != null && __isset.difficulty2) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Difficulty2: ");
                __sb.Append(Difficulty2);
            }
            if (Difficulty3 != null && __isset.difficulty3) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Difficulty3: ");
                __sb.Append(Difficulty3);
            }
            if (__isset.buy_type) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Buy_type: ");
                __sb.Append(Buy_type);
            }
            if (__isset.buy_ad) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Buy_ad: ");
                __sb.Append(Buy_ad);
            }
            if (__isset.price) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Price: ");
                __sb.Append(Price);
            }
            if (Cdn_dir != null && __isset.cdn_dir) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Cdn_dir: ");
                __sb.Append(Cdn_dir);
            }
            if (__isset.new_status) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("New_status: ");
                __sb.Append(New_status);
            }
            if (__isset.share_game1) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game1: ");
                __sb.Append(Share_game1);
            }
            if (__isset.share_game2) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game2: ");
                __sb.Append(Share_game2);
            }
            if (__isset.share_game3) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game3: ");
                __sb.Append(Share_game3);
            }
            if (__isset.share_game4) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game4: ");
                __sb.Append(Share_game4);
            }
            if (__isset.share_game5) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game5: ");
                __sb.Append(Share_game5);
            }
            if (__isset.share_game6) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game6: ");
                __sb.Append(Share_game6);
            }
            if (__isset.share_game7) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game7: ");
                __sb.Append(Share_game7);
            }
            if (__isset.share_game8) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game8: ");
                __sb.Append(Share_game8);
            }
            if (__isset.share_game9) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Share_game9: ");
                __sb.Append(Share_game9);
            }
            if (Music_title != null && __isset.music_title) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Music_title: ");
                __sb.Append(Music_title);
            }
            if (Artist != null && __isset.artist) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Artist: ");
                __sb.Append(Artist);
            }
            if (Songwriter != null && __isset.songwriter) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Songwriter: ");
                __sb.Append(Songwriter);
            }
            if (Lyricist != null && __isset.lyricist) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Lyricist: ");
                __sb.Append(Lyricist);
            }
            if (Description != null && __isset.description) {
                if(!__first) { __sb.Append(", "); }
                __first = false;
                __sb.Append("Description: ");
                __sb.Append(Description);
            }
            __sb.Append(")");
            return __sb.ToString();
        }

    }
}
