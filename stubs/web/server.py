#!/usr/bin/env python3
"""Stand-in for the web services that the editor (MelvoBex) and the material browser (Material and its modules) call.

A small local server (Python 3 standard library only), not the product's own services: accounts it stores,
session ids it issues and checks, the signed upload flow and a path-style object store, the cloud disk and
cloud projects, the material catalogue of catalogue/ (both the editor's {"ret":"1",...} envelope and, under
/material/, the browser's {"code":1,"data":...} / {"Success":1,...} envelopes), publishing records and the
status queries the dialogs poll. It grants nothing paid or licensed: VIP, purchases and sign-up codes answer
"not paid" / "not valid", and no text message leaves the machine: each verification code it would send is
written to DATA/sms/<phone>.txt.

    python3 stubs/web/server.py --port 8765 --data DIR [--tracking-port 10086]

Everything it keeps lives in DIR: state.json (accounts, sessions, disk, projects, games) and oss/<bucket>/<object>.
The editor's tracking packets come on a TCP port of their own (--tracking-port) and go, as the reports do, to
DIR/reports.log.
"""
import argparse, base64, codecs, email.utils, hashlib, http.server, json, os, re, secrets, socketserver, struct, threading, time, urllib.parse, zlib

HERE = os.path.dirname(os.path.abspath(__file__))
LOCK = threading.RLock()
SIGNS = {}        # sign -> issued object-store access (method, bucket, object, date, checks, action on PUT)
DATA = STATE = CATALOGUE = None
QUOTA = 100 * 1024 * 1024   # cloud disk bytes of a free account
PAGE = 100                  # cloud disk and resource list page size


class Fail(Exception):
    def __init__(self, code, msg):
        super().__init__(msg)
        self.code, self.msg = code, msg


def save():
    with open(os.path.join(DATA, "state.json.tmp"), "w", encoding="utf-8") as f:
        json.dump(STATE, f, ensure_ascii=False)
    os.replace(os.path.join(DATA, "state.json.tmp"), os.path.join(DATA, "state.json"))


def md5(data):
    return hashlib.md5(data).hexdigest()


def unhex(s):
    try:
        return bytes.fromhex(s or "").decode("utf-8")
    except ValueError:
        raise Fail(1, "bad hex")


def oss_path(bucket, obj):
    return os.path.join(DATA, "oss", bucket, *obj.split("/"))


def now():
    return time.strftime("%Y-%m-%d %H:%M:%S")


# ---------------------------------------------------------------- catalogue (catalogue/catalogue.json)

def load_catalogue():
    """Reads the catalogue and puts each of its files into the object store under its md5 (bucket shareres)."""
    with open(os.path.join(HERE, "catalogue", "catalogue.json"), encoding="utf-8") as f:
        cat = json.load(f)
    def stored(name):
        with open(os.path.join(HERE, "catalogue", name), "rb") as f:
            data = f.read()
        h = md5(data)
        path = oss_path("shareres", h[:2] + "/" + h)
        if not os.path.exists(path):
            os.makedirs(os.path.dirname(path), exist_ok=True)
            with open(path, "wb") as f:
                f.write(data)
        return h
    cats = {c["id"]: c for c in cat["categories"]}
    level = lambda c: 1 if not c["parent_id"] else level(cats[c["parent_id"]]) + 1
    for c in cats.values():
        c["level"], c["pic_md5"] = level(c), stored(c["pic"]) if c.get("pic") else ""
    for g in cat["goods"]:
        g["thumb_md5"] = stored(g["thumb"])
        g["resources"] = [{"id": g["id"] * 100 + i + 1, "goods_id": g["id"], "extra": extra, "resmd5": stored(name),
                           "introduce": "", "music_time": 0} for i, (extra, name) in enumerate(g["res"].items())]
    cat["cats"] = cats
    return cat


def ancestors(cid):
    cats, out = CATALOGUE["cats"], []
    while cid in cats:
        out.append(cid)
        cid = cats[cid]["parent_id"]
    return out


def in_tree(g, cid):
    return cid in ancestors(g["cid"])


def category_row(c):
    return {"id": c["id"], "order_id": c["id"], "parent_id": c["parent_id"], "name": c["name"], "shown": 1,
            "extra": c.get("extra", ""), "level": c["level"], "identify_name": c["identify_name"],
            "pic_md5": c["pic_md5"], "goods_count": sum(1 for g in CATALOGUE["goods"] if in_tree(g, c["id"]))}


def goods_row(g):
    up = ancestors(g["cid"])
    return {"id": g["id"], "gid": g["id"], "name": g["name"], "intro": g.get("intro", ""), "shown": 1, "price": 0,
            "attr": 0, "base_url": g["thumb_md5"] + "|" + g["thumb_md5"], "extra": g.get("extra", ""),
            "hasDoll": g.get("hasDoll", 0), "cid": g["cid"], "twopid": up[-2] if len(up) > 1 else 0, "bigpid": up[-1]}


def goods(q, select_type=None):
    """Goods of a category: select_type 2 = placed in it, 0 = anywhere below it, 1 = below it and added this week."""
    cid, st = int(q.get("cid") or 0), select_type or q.get("select_type", "2")
    week = time.strftime("%Y-%m-%d", time.localtime(time.time() - 7 * 86400))
    return [g for g in CATALOGUE["goods"] if (g["cid"] == cid if st == "2" else in_tree(g, cid))
            and (st != "1" or g.get("time", "") >= week)]


def page_of(rows, q):
    size = int(q.get("limit") or PAGE)
    page = max(int(q.get("page") or 1), 1)
    return rows[(page - 1) * size: page * size]


def goods_by_id(gid):
    for g in CATALOGUE["goods"]:
        if g["id"] == int(gid):
            return g
    raise Fail(2, "no such goods")


def search(q):
    text, kind, cid = q.get("search", ""), q.get("belong_type", ""), int(q.get("cid") or 0)
    return [g for g in CATALOGUE["goods"] if text in g["name"] + g.get("intro", "")
            and (not cid or in_tree(g, cid)) and (not kind or CATALOGUE["cats"][g["cid"]]["identify_name"] == kind)]


# ---------------------------------------------------------------- routes

ROUTES = {}


def route(*paths, session=True, raw=False, search=False):
    def deco(f):
        for p in paths:
            ROUTES[p] = (f, session, raw, search)
        return f
    return deco


# store / material catalogue. A reply's one field is the editor's name; under /material/ it becomes "data"
@route("/tool/goods_category/get_top_category_list")
def top_categories(r):
    return {"list": [category_row(c) for c in CATALOGUE["cats"].values() if not c["parent_id"]]}


@route("/tool/goods_category/get_child_category_list")
def child_categories(r):
    return {"list": [category_row(c) for c in CATALOGUE["cats"].values() if c["parent_id"] == int(r.q["cid"])]}


@route("/tool/goods_belongto_category/get_goodsnum_by_categoryid")
def goods_count(r):
    return {"goods_count": len(goods(r.q))}


@route("/tool/goods_belongto_category/get_goodsinfo_by_categoryid")
def goods_page(r):
    return {"list": [goods_row(g) for g in page_of(goods(r.q), r.q)]}


@route("/tool/goods_belongto_category/get_goods_page_postion")
def page_position(r):
    ids = [g["id"] for g in goods(r.q, "2")]
    if int(r.q["gid"]) not in ids:
        raise Fail(2, "goods not in category")
    return {"postion": ids.index(int(r.q["gid"])) // int(r.q["page_count"]) + 1}


@route("/tool/goods_baseinfo/get_baseinfo_list")
def goods_list(r):
    return {"list": [goods_row(goods_by_id(i)) for i in r.q.get("gids", "").split(",") if i]}


@route("/tool/goods_baseinfo/get_goods_cid")
def goods_categories(r):
    rows = []
    for i in r.q.get("gids", "").split(","):
        up = ancestors(goods_by_id(i)["cid"]) if i else []
        if up:
            rows.append({i: {"bigCid": up[-1], "twoCid": up[-2] if len(up) > 1 else 0, "threeCid": up[0]}})
    return {"list": rows}


@route("/tool/goods_related_goods/get_goods_related_list")
def related_goods(r):
    g = goods_by_id(r.q["gid"])
    return {"list": [{k: goods_row(goods_by_id(i))[k] for k in ("gid", "name", "base_url")} for i in g.get("related", [])]}


@route("/tool/goods_search/get_search_count", search=True)
def search_count(r):
    return {"total_count": len(search(r.q))}


@route("/tool/goods_search/get_search_list", search=True)
def search_list(r):
    return {"list": [goods_row(g) for g in page_of(search(r.q), r.q)]}


@route("oapi_goods_category.php")
def old_categories(r):
    return {"list": [category_row(c) for c in CATALOGUE["cats"].values()]}


@route("oapi_goods_baseinfo.php")
def old_goods(r):
    return {"list": [goods_row(g) for g in CATALOGUE["goods"]]}


@route("oapi_goods_belongto.php")
def old_belong(r):
    gs = goods(r.q, "0")
    if r.q.get("bigcid"):
        gs = [g for g in gs if in_tree(g, int(r.q["bigcid"]))]
    return {"list": [{"goods_id": g["id"], "category_id": g["cid"], "bigCategory_id": ancestors(g["cid"])[-1]} for g in gs]}


@route("oapi_goods_resource.php")
def resources(r):
    if r.q.get("op") == "5":   # one more download of a resource
        rid = int(r.q["rid"])
        goods_by_id(rid // 100)
        STATE["downloads"][str(rid)] = STATE["downloads"].get(str(rid), 0) + 1
        save()
        return {}
    return {"list": goods_by_id(r.q["gid"])["resources"]}


@route("oapi_goods_group.php")
def goods_group(r):
    return {"list": [{"sub_goods_id": i} for i in goods_by_id(r.q["gid"]).get("group", [])]}


@route("oapi_goods_bought.php")
def bought(r):
    return {"list": []}   # nothing is ever bought here


@route("oapi_buy.php")
def buy(r):
    raise Fail(10, "purchases are not available on the local stand-in")


@route("oapi_query_infos.php")
def vip(r):
    return {"vip": "0"}


# editor's cloud resource list (no session)
@route("/tool/category_good/get_category_list", session=False)
def pack_categories(r):
    return {"list": [{"id": c["id"], "name": c["identify_name"]} for c in CATALOGUE["cats"].values() if not c["parent_id"]]}


@route("/tool/category_good/get_catgory_good_list", session=False)
def packs(r):
    gs = goods(r.q, "0")
    return {"list": {"total_count": len(gs), "list": [{"id": g["id"], "name": g["name"], "base_url": goods_row(g)["base_url"]}
                                                      for g in page_of(gs, r.q)]}}


@route("/tool/category_good/get_resource_list", session=False)
def pack_resources(r):
    res = goods_by_id(r.q["gid"])["resources"]
    return {"list": {"total_count": len(res), "list": [{"resmd5": x["resmd5"], "extra": x["extra"]} for x in page_of(res, r.q)]}}


# ---- accounts and sessions (the SSO calls post auth=base64(json))
def new_session(acc):
    sid = secrets.token_hex(16)
    STATE["sessions"][sid] = {"uid": acc["uid"], "t": time.time()}
    save()
    return {"data": {"uid": acc["uid"], "session_id": sid, "nick_name": acc["nickname"], "sauthor": 0,
                     "extra": acc["extra"], "exp": acc["exp"], "netdisk": str(QUOTA)}}


def password_hash(salt, password):
    return hashlib.sha256((salt + password).encode("utf-8")).hexdigest()


@route("/interapi/sso/v2/user/real_name_system_login", "o_login.php", session=False)
def sign_in(r):
    acc = STATE["accounts"].get(unhex(r.q.get("username")))
    if not acc or acc["hash"] != password_hash(acc["salt"], unhex(r.q.get("password"))):
        raise Fail(180, "wrong user name or password")
    return new_session(acc)


@route("/interapi/sso/v1/user/get_vercode", session=False)
def send_code(r):
    phone = unhex(r.q.get("addr"))
    if not re.fullmatch(r"1\d{10}", phone):
        raise Fail(-200, "bad phone number")
    if phone in STATE["accounts"]:
        raise Fail(3, "该账号已存在")
    code = "%04d" % secrets.randbelow(10 ** 4)
    STATE["codes"][phone] = code
    save()
    os.makedirs(os.path.join(DATA, "sms"), exist_ok=True)
    with open(os.path.join(DATA, "sms", phone + ".txt"), "w") as f:
        f.write(code)
    return {"data": {"status": 1}}


@route("/interapi/sso/v2/user/real_name_system_register", session=False)
def register(r):
    phone, password = unhex(r.q.get("username")), unhex(r.q.get("password"))
    if phone in STATE["accounts"]:
        raise Fail(3, "该账号已存在")
    if not password or STATE["codes"].get(phone) != r.q.get("answer"):
        raise Fail(4, "验证码错误")
    del STATE["codes"][phone]
    salt = secrets.token_hex(8)
    STATE["next_uid"] += 1
    STATE["accounts"][phone] = {"uid": STATE["next_uid"], "salt": salt, "hash": password_hash(salt, password),
                                "nickname": unhex(r.q.get("nickname")) or phone, "phone": phone, "extra": "", "exp": 0}
    save()
    return {}


@route("/interapi/sso/v1/user/check_user_bind", session=False)
def phone_bound(r):
    acc = [a for a in STATE["accounts"].values() if str(a["uid"]) == r.q.get("uid")]
    if not acc:
        raise Fail(2, "no such user")
    return {"data": {"status": 0 if acc[0]["phone"] else 1}}


@route("o_fast_login.php")
def keep_session(r):
    STATE["sessions"][r.q["sessionid"]]["t"] = time.time()
    save()
    return {}


@route("/get_user_face", session=False)
def face(r):
    """The account's face, DATA/faces/<uid>.png (put your own picture there); a new account's is drawn from its
    phone number: a 5x5 mirrored pattern in a colour of the number's md5, 80x80 pixels."""
    acc = [a for a in STATE["accounts"].values() if str(a["uid"]) == r.q.get("uid")]
    if not acc:
        raise Fail(2, "no such user")
    path = os.path.join(DATA, "faces", "%d.png" % acc[0]["uid"])
    if not os.path.exists(path):
        h = hashlib.md5(acc[0]["phone"].encode("utf-8")).digest()
        bits, ink = int.from_bytes(h[3:], "big"), h[:3]
        rows = b"".join(b"\0" + b"".join(ink if bits >> (y // 16 * 3 + min(x // 16, 4 - x // 16)) & 1 else b"\xff" * 3
                                         for x in range(80)) for y in range(80))
        chunk = lambda t, d: struct.pack(">I", len(d)) + t + d + struct.pack(">I", zlib.crc32(t + d))
        os.makedirs(os.path.dirname(path), exist_ok=True)
        with open(path, "wb") as f:
            f.write(b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 80, 80, 8, 2, 0, 0, 0))
                    + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))
    with open(path, "rb") as f:
        return f.read()


# ---- signed object store: o_req_put_sign.php / o_req_get_sign.php -> PUT/GET /oss/{bucket}/{object}
def sign(method, bucket, obj, **checks):
    s, date = secrets.token_hex(16), email.utils.formatdate(usegmt=True)
    SIGNS[s] = dict(checks, method=method, bucket=bucket, object=obj, date=date, until=time.time() + 3600)
    return {"bucketname": bucket, "objectname": obj, "sign": s, "date": date}


def disk(uid):
    return STATE["disk"].setdefault(str(uid), {})


def keep_file(uid, name, h, size, shared):
    """Records a file of the cloud disk; a project is the first folder of {project}/{folder}/{file} names."""
    disk(uid)[name] = {"md5": h, "size": size, "shared": shared, "time": now()}
    if name.count("/") >= 2:
        p = STATE["projects"].setdefault(name.split("/")[0], {"owner": uid, "name": ""})
        if p["owner"] == uid:
            p["time"] = now()
    save()


@route("o_req_put_sign.php")
def put_sign(r):
    h, name, shared = r.q.get("content_md5", "").lower(), unhex(r.q.get("filename")), r.q.get("shared", "0")
    if not re.fullmatch("[0-9a-f]{32}", h) or not name:
        raise Fail(1, "content_md5 and filename are needed")
    if sum(f["size"] for f in disk(r.uid).values()) >= QUOTA:
        raise Fail(19, "cloud disk is full")
    if r.q.get("guid"):   # a published version's file: web/{guid}/{ver}/{file}
        obj = ("%s/%s/%s" % (r.q["guid"], r.q.get("ver", "0"), name.split("/")[-1])).lower()
        path = oss_path("web", obj)
        if os.path.exists(path) and md5(open(path, "rb").read()) == h:
            return {"ret": "2"}
        return sign("PUT", "web", obj, md5=h)
    keep = None if shared == "2" else (r.uid, name, h, shared)
    path = oss_path("shareres", h[:2] + "/" + h)
    if os.path.exists(path):
        if keep:
            keep_file(*keep[:3], os.path.getsize(path), shared)
        return {"ret": "2"}
    return sign("PUT", "shareres", h[:2] + "/" + h, md5=h, keep=keep)


@route("o_req_get_sign.php", session=False)
def get_sign(r):
    name = unhex(r.q.get("filename"))
    if r.q.get("content_md5"):   # RENVALOR's AsyncCacheTask: a store file by its md5
        h = r.q["content_md5"].lower()
    elif r.q.get("shared") == "1":
        h = name.lower()
    else:
        uid = r.session_uid()
        if name not in disk(uid):
            raise Fail(2, "no such file on the cloud disk")
        h = disk(uid)[name]["md5"]
    if not re.fullmatch("[0-9a-f]{32}", h) or not os.path.exists(oss_path("shareres", h[:2] + "/" + h)):
        raise Fail(2, "no such file")
    return sign("GET", "shareres", h[:2] + "/" + h)


@route("o_req_del_sign.php")
def delete_file(r):
    if disk(r.uid).pop(unhex(r.q.get("filename")), None) is None:
        raise Fail(2, "no such file on the cloud disk")
    save()
    return {}


# ---- cloud disk and cloud projects
@route("/interapi/project/v1/list/get_filelist_count")
def file_count(r):
    n = len(disk(r.uid))
    times = (n + PAGE - 1) // PAGE
    return {"data": {"times": times, "limit": PAGE, "leftnum": n - (times - 1) * PAGE if times else 0}}


@route("/interapi/project/v1/list/get_filelist")
def file_list(r):
    files = sorted(disk(r.uid).items())
    return {"data": [{"name": name.encode("utf-8").hex().upper(), "size": str(f["size"]), "md5": f["md5"],
                      "shared": f["shared"], "right": "0"} for name, f in page_of(files, r.q)]}


def my_projects(uid):
    return sorted(((g, p) for g, p in STATE["projects"].items() if p["owner"] == uid and p.get("time")),
                  key=lambda x: x[1]["time"], reverse=True)


@route("/interapi/project/v1/list/get_projectlist_count")
def project_count(r):
    return {"data": {"count": len(my_projects(r.uid))}}


@route("/interapi/project/v1/list/get_projectlist")
def project_list(r):
    return {"data": [{"gguid": g, "proj_name": p["name"], "time": p["time"]}
                     for g, p in page_of(my_projects(r.uid), {"page": r.q.get("page"), "limit": 10})]}


def my_project(r, guid):
    p = STATE["projects"].setdefault(guid, {"owner": r.uid, "name": "", "time": now()})
    if p["owner"] != r.uid:
        raise Fail(182, "not the owner of the project")
    return p


@route("o_proj_modify.php")
def rename_project(r):
    my_project(r, r.q["guid"])["name"] = r.q.get("value", "")
    save()
    return {}


@route("/interapi/project/v1/list/get_lock_version_set")
def version_lock(r):
    return {"code": "1" if STATE["projects"].get(unhex(r.q.get("guid")), {}).get("locked") else "0"}


# ---- publishing
def game(r, guid):
    my_project(r, guid)
    return STATE["games"].setdefault(guid, {"gindex": None, "versions": []})


@route("/pkg/game/check_proj_auth")
def project_auth(r):
    game(r, r.q["guid"])
    save()
    return {"super_flag": "0"}


@route("/pkg/game/get_game_version")
def head_version(r):
    return {"data": [{"version": max([v["version"] for v in game(r, r.q["guid"])["versions"]] or [0])}]}


@route("/pkg/upload_image/upload_pic_sign")
def cover_sign(r):
    game(r, r.q["guid"])
    return dict(sign("PUT", "cover", "%s_%s.jpg" % (r.q["guid"], r.q["ver"]), length=int(r.q["length"])),
                bucket="cover", path="/")


@route("/pkg/game/get_game_path")
def publish(r):
    guid, ver = r.q["guid"], int(r.q["ver"])
    g, path = game(r, guid), oss_path("web", ("%s/%s/map.bin" % (guid, ver)).lower())
    if not os.path.exists(path) or md5(open(path, "rb").read()) != r.q.get("content_md5", "").lower():
        raise Fail(5, "Map.bin of version %d is not uploaded" % ver)
    if g["gindex"] is None:
        STATE["next_gindex"] += 1
        g["gindex"] = STATE["next_gindex"]
    pmode = r.q.get("pmode", "0")
    url = "http://%s/game/%s%d" % (r.host, "" if pmode == "0" else "debug/", g["gindex"])
    g["versions"] = [v for v in g["versions"] if (v["version"], v["target"]) != (ver, r.q.get("target", "0"))] + [{
        "version": ver, "target": r.q.get("target", "0"), "pmode": pmode, "url": url, "create_time": now(),
        "content_md5": r.q["content_md5"], "name": r.q.get("proj_name", ""), "check_level": 0}]
    save()
    return {"game_url": url, "gindex": str(g["gindex"]), "msg": ""}


def game_by_gindex(gindex):
    for guid, g in STATE["games"].items():
        if str(g["gindex"]) == str(gindex):
            return guid, g
    raise Fail(28, "no such game")


@route("/pkg/game/get_result")
def publish_result(r):
    guid, g = game_by_gindex(r.q.get("gindex"))
    game(r, guid)
    for v in g["versions"]:
        if v["version"] == int(r.q.get("cur_version", -1)):
            v["result"] = r.body.decode("utf-8", "replace")
            save()
            return {}
    raise Fail(5, "no such version")


@route("/pkg/game/add_update_log")
def update_log(r):
    guid, g = game_by_gindex(unhex(r.q.get("gindex")))
    game(r, guid)
    g["versions"][-1]["log"] = unhex(r.q.get("log_intro"))
    save()
    return {}


@route("o_pkg_start.php")
def pack(r):
    """The old way: packs at once from the project's cloud files ({guid}/mbin/Map.bin) into web/{guid}/{ver}/."""
    guid, ver, target = r.q["pguid"], int(r.q["ver"]), r.q.get("target", "2")
    g, f = game(r, guid), disk(r.uid).get(guid + "/mbin/Map.bin")
    if not f:
        raise Fail(5, "Map.bin of the project is not on the cloud disk")
    path = oss_path("web", ("%s/%s/map.bin" % (guid, ver)).lower())
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(oss_path("shareres", f["md5"][:2] + "/" + f["md5"]), "rb") as src, open(path, "wb") as out:
        out.write(src.read())
    if g["gindex"] is None:
        STATE["next_gindex"] += 1
        g["gindex"] = STATE["next_gindex"]
    pmode = "1" if r.q.get("type") == "1" else "0"
    url = "http://%s/game/%s%d" % (r.host, "" if pmode == "0" else "debug/", g["gindex"])
    g["versions"] = [v for v in g["versions"] if (v["version"], v["target"]) != (ver, target)] + [{
        "version": ver, "target": target, "pmode": pmode, "url": url, "create_time": now(),
        "content_md5": f["md5"], "name": STATE["projects"][guid]["name"], "check_level": 0}]
    save()
    return {}


@route("o_pkg_stop.php")
def pack_stop(r):
    game(r, r.q["pguid"])
    raise Fail(27, "packing is done at once and can no longer be stopped")


@route("o_pkg_query.php")
def publish_status(r):
    done = [v for v in STATE["games"].get(r.q.get("pguid"), {}).get("versions", []) if v["target"] == r.q.get("target")]
    return {"progress": "7", "url": done[-1]["url"], "wait_count": "0"} if done else {"progress": "0", "wait_count": "0"}


@route("/api/common/versions", session=False, raw=True)
def versions(r):
    g = STATE["games"].get(r.q.get("guid"), {"versions": []})   # data as JSON text: CloudOpen splits it on "},"
    return {"status": 1, "data": json.dumps([{"version": v["version"], "create_time": v["create_time"], "gindex": g["gindex"],
                                              "pmode": v["pmode"]} for v in g["versions"]], ensure_ascii=False)}


# ---- the tool API ({baseurl}action=...)
def tool_game(q):
    guid, g = game_by_gindex(q.get("gindex"))
    if str(STATE["projects"][guid]["owner"]) != q.get("uid"):
        raise Fail(182, "not the owner of the game")
    return g


def tags_of(names):
    known = {t["tname"]: t for t in CATALOGUE["tags"]}
    return [known.get(n, {"tid": 0, "tname": n, "status": 0}) for n in names]


def tag_row(t):
    return {"status": t["status"], "tname": t["tname"], "sign": t.get("sign", 0), "tid": t["tid"], "main_tid": 0, "sub_tids": ""}


def refuse(q):
    raise Fail(0, "no sign-up code is valid on the local stand-in")


TOOL = {   # an empty list answers status 0 ("none")
    "res_store_v": lambda q: {"version": CATALOGUE["version"]},
    "get_new_tags": lambda q: [tag_row(t) for t in CATALOGUE["tags"]],
    "get_change_tags": lambda q: [tag_row(t) for t in CATALOGUE["tags"] if t["status"] == 0],
    "get_game_tags": lambda q: [tag_row(t) for t in tags_of(tool_game(q).get("tags", []))],
    "put_tags": lambda q: tool_game(q).update(tags=[t for t in q.get("tags", "").split(",") if t]) or {},
    "del_game_tags": lambda q: tool_game(q).update(tags=[]) or {},
    "get_partner_list": lambda q: [{"partnerid": p["partnerid"], "name": p["name"]} for p in CATALOGUE["partners"]],
    "get_book_list": lambda q: [b for p in CATALOGUE["partners"] if str(p["partnerid"]) == q.get("partnerid") for b in p["books"]],
    "add_book_game": lambda q: tool_game(q).update(book=q.get("bookid")) or {},
    "edit_book_game": lambda q: tool_game(q).update(book=q.get("bookid")) or {},
    "get_book_by_gindex": lambda q: [dict(b, partner_name=p["name"]) for p in CATALOGUE["partners"] for b in p["books"]
                                     if str(b["bookid"]) == str(tool_game(q).get("book"))],
    "game_status": lambda q: {"check_level": max([v["check_level"] for v in tool_game(q)["versions"]] or [0])},
    "check_sign_encode": refuse,
    "set_student_game": refuse,
}


@route("/api/tool", session=False, raw=True)
def tool(r):
    try:
        data = TOOL[r.q.get("action", "")](r.q)
    except (KeyError, Fail) as e:
        return {"status": 0, "msg": str(e), "data": []}
    save()
    return {"status": 0 if data == [] else 1, "msg": "", "data": data}


# ---- small things the editor asks for
def version_key(v):
    return [int(n) if n.isdigit() else 0 for n in v.split(".")]


@route("renvalor_version_orange.php", "/tools/version", session=False, raw=True)
def tool_versions(r):
    """The editor's update check: the versions newer than the one sent (cv), from DATA/oss/avg/update/versions.json
    ([{"version": "3.0.1.0", "filename": "update.oup"}, ...]; each package beside it, served as avg/update/<filename>),
    and srv, the newest version (the one sent when none is newer)."""
    path = oss_path("avg", "update/versions.json")
    known = json.load(open(path, encoding="utf-8")) if os.path.exists(path) else []
    newer = [v for v in known if version_key(v["version"]) > version_key(r.q["cv"])]
    return {"srv": max([r.q["cv"]] + [v["version"] for v in newer], key=version_key), "list": newer}


@route("o_load_url.php", session=False, raw=True)
def service_hosts(r):
    return {"orange_goods_url": "http://%s/api/" % r.host, "cloud_url": r.host, "oss_url": [r.host + "/oss"]}


@route("/get_file_host", session=False, raw=True)
def file_host(r):
    return {"Content": "http://%s/shareres" % r.host}


@route("o_login_ad.php", "o_login_pic.php", session=False, raw=True)
def no_picture(r):
    return {"isShow": "0"}   # no advert or sign-in picture is served


@route("/interapi/tool/v1/tool/get_call_center_url_pc", session=False, raw=True)
def call_center(r):
    return {"status": "1", "data": json.dumps({"url": "http://%s/call_center" % r.host})}   # data is JSON text


@route("/call_center", session=False)
def call_center_page(r):
    return "<html><meta charset=\"utf-8\"><title>客服</title><p>The local stand-in's call centre page: nobody answers here.</p></html>"


@route("/interapi/cover/v1/templet/get_cover_templet_version", session=False)
def cover_version(r):
    names = cover_names()
    return {"data": [{"new_version": md5("\n".join(names).encode("utf-8"))[:8], "cover_count": len(names)}]}


@route("/interapi/cover/v1/templet/get_cover_name_list", session=False)
def cover_list(r):
    return {"data": [{"cover_name": n} for n in page_of(cover_names(), r.q)]}


def cover_names():
    folder = oss_path("spec", "title")
    return sorted(os.path.splitext(n)[0] for n in os.listdir(folder) if n.endswith(".ovg")) if os.path.isdir(folder) else []


@route("/report/v1/index/bdlog", "oweb_log.php", "/game_map/upload", "/report/bug", session=False)
def report(r):
    q = dict(r.q, ei=unhex(r.q["ei"])) if "ei" in r.q else r.q   # report/bug: a crash or feedback report, hex of its XML
    with open(os.path.join(DATA, "reports.log"), "a", encoding="utf-8") as f:
        f.write("%s %s %s %d bytes\n" % (now(), r.path, json.dumps(q, ensure_ascii=False)[:2000], len(r.body)))
    return {}


# ---------------------------------------------------------------- HTTP

class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def log_message(self, fmt, *args):
        pass

    def reply(self, status, body=b"", ctype="application/json; charset=utf-8", headers=()):
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        for k, v in headers:
            self.send_header(k, v)
        self.end_headers()
        if self.command != "HEAD":
            self.wfile.write(body)

    def read_body(self):
        if self.headers.get("Transfer-Encoding", "").lower() == "chunked":
            out = b""
            while True:
                n = int(self.rfile.readline().split(b";")[0], 16)
                out += self.rfile.read(n)
                self.rfile.readline()
                if not n:
                    return out
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def session_uid(self):
        s = STATE["sessions"].get(self.q.get("sessionid", ""))
        if not s or time.time() - s["t"] > 86400:
            raise Fail(-1, "not signed in")
        return s["uid"]

    def handle_any(self):
        url = urllib.parse.urlsplit(self.path)
        path = re.sub("/+", "/", url.path)
        self.body = self.read_body() if self.command in ("POST", "PUT") else b""
        self.host = self.headers.get("Host", "127.0.0.1")
        material = path.startswith("/material/")
        path = path[len("/material"):] if material else path
        self.path = path
        try:
            with LOCK:
                if path.startswith("/oss/"):
                    return self.object_store(path[5:])
                if (path.split("/")[1] in ("shareres", "web", "spec") or path.startswith("/avg/update/")) and self.command in ("GET", "HEAD"):
                    return self.public_file(path[1:])
                found = ROUTES.get(path.rsplit("/", 1)[-1] if path.endswith(".php") else path)
                if not found:
                    return self.reply(404, b'{"ret":"0","code":404,"msg":"no such call"}')
                self.q = {k: v[-1] for k, v in urllib.parse.parse_qs(url.query, keep_blank_values=True).items()}
                f, session, raw, is_search = found
                try:
                    self.q.update(self.form())
                    if session:
                        self.uid = self.session_uid()
                    out = f(self)
                    if isinstance(out, bytes):
                        return self.reply(200, out, "image/png")
                    if isinstance(out, str):
                        return self.reply(200, out.encode("utf-8"), "text/html; charset=utf-8")
                    if not raw:
                        out = ({"Success": 1, "ValueList" if "list" in out else "Msg": out.get("list", str(out.get("total_count")))}
                               if is_search else {"code": 1, "data": next(iter(out.values()), None)}) if material else dict({"ret": "1"}, **out)
                except Fail as e:
                    out = ({"Success": 0, "Msg": e.msg} if is_search else {"code": e.code, "msg": e.msg}) if material \
                        else {"ret": "0", "code": str(e.code), "msg": e.msg}
                except (KeyError, ValueError) as e:
                    out = {"code": 400, "msg": "bad request: %s" % e} if material else {"ret": "0", "code": "400", "msg": "bad request: %s" % e}
            self.reply(200, json.dumps(out, ensure_ascii=False).encode("utf-8"))
        except (OSError, ValueError) as e:
            self.reply(500, json.dumps({"ret": "0", "code": 500, "msg": str(e)}).encode("utf-8"))

    def form(self):
        """Parameters in the body: a form (a=1&b=2, or the editor's hex fields joined by &) and auth=base64(json)."""
        text = self.body.decode("utf-8", "replace")
        q = {k: v[-1] for k, v in urllib.parse.parse_qs(text, keep_blank_values=True).items()} if "=" in text else {}
        if "auth" in q:
            q.update({k: str(v) for k, v in json.loads(base64.b64decode(q.pop("auth")).decode("utf-8")).items()})
        return q

    def object_store(self, rest):
        bucket, _, obj = rest.partition("/")
        obj = obj.strip("/")
        if bucket == "ouser" and self.command in ("GET", "HEAD"):   # the editor's CloudClass: a cloud disk file, {uid}/{name}
            return self.disk_file(*obj.split("/", 1))
        s = SIGNS.get(self.headers.get("Authorization", ""))
        if not s or s["method"] != ("GET" if self.command == "HEAD" else self.command) or s["bucket"] != bucket \
                or s["object"] != obj or s["until"] < time.time() or not same_date(s["date"], self.headers.get("Date")):
            return self.reply(403, b"<Error><Code>SignatureDoesNotMatch</Code></Error>", "application/xml")
        path = oss_path(bucket, obj)
        if self.command == "PUT":
            if s.get("md5") and md5(self.body) != s["md5"] or s.get("length") not in (None, len(self.body)):
                return self.reply(400, b"<Error><Code>InvalidDigest</Code></Error>", "application/xml")
            os.makedirs(os.path.dirname(path), exist_ok=True)
            with open(path + ".part", "wb") as f:
                f.write(self.body)
            os.replace(path + ".part", path)
            if s.get("keep"):
                keep_file(*s["keep"][:3], len(self.body), s["keep"][3])
            return self.reply(200, b"", headers=[("ETag", '"%s"' % md5(self.body))])
        self.public_file(bucket + "/" + obj)

    def disk_file(self, uid, name):
        """The file of the account's cloud disk (CloudClass signs with its own key, which is not checked here)."""
        f = disk(uid).get(name)
        path = f and oss_path("shareres", f["md5"][:2] + "/" + f["md5"])
        if not f or not os.path.isfile(path):
            return self.reply(404, b"<Error><Code>NoSuchKey</Code></Error>", "application/xml")
        with open(path, "rb") as fh:
            data = fh.read()
        self.reply(200, data, "application/octet-stream", [("ETag", '"%s"' % f["md5"]), ("Last-Modified",
                   email.utils.formatdate(time.mktime(time.strptime(f["time"], "%Y-%m-%d %H:%M:%S")), usegmt=True))])

    def public_file(self, rest):
        parts = rest.split("/")
        if parts[0] == "web":
            parts = [p.lower() for p in parts]   # published files are stored by lower-case names
        path = os.path.join(DATA, "oss", *[p for p in parts if p not in ("", ".", "..")])
        if not os.path.isfile(path):
            return self.reply(404, b"", "text/plain")
        with open(path, "rb") as f:
            data = f.read()
        self.reply(200, data, "application/octet-stream", [("ETag", '"%s"' % md5(data)),
                   ("Last-Modified", email.utils.formatdate(os.path.getmtime(path), usegmt=True))])

    do_GET = do_POST = do_PUT = do_HEAD = handle_any


class Tracking(socketserver.BaseRequestHandler):
    """The editor's tracking packets (CommunicationLibrary's SocketClientHelper): "<length>{json}" each, the length
    in characters. Each is appended to reports.log and answered in kind with a ret above 1000000 (a lower one asks
    for the packet again): 1000000 + its number on the connection."""
    def handle(self):
        text, n, utf8 = "", 0, codecs.getincrementaldecoder("utf-8")("replace")
        while data := self.request.recv(65536):
            text += utf8.decode(data)
            while (m := re.match(r"(\d+)(?=\{)", text)) and len(text) >= m.end() + int(m[1]):
                packet, text, n = text[m.end():m.end() + int(m[1])], text[m.end() + int(m[1]):], n + 1
                with LOCK, open(os.path.join(DATA, "reports.log"), "a", encoding="utf-8") as f:
                    f.write("%s tracking %s\n" % (now(), packet))
                answer = json.dumps({"ret": 1000000 + n})
                self.request.sendall((str(len(answer)) + answer).encode("utf-8"))


def same_date(issued, sent):
    try:
        return sent is not None and email.utils.parsedate_to_datetime(issued) == email.utils.parsedate_to_datetime(sent)
    except (TypeError, ValueError):
        return False


def main():
    global DATA, STATE, CATALOGUE
    p = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    p.add_argument("--port", type=int, default=8765)
    p.add_argument("--data", required=True)
    p.add_argument("--tracking-port", type=int, default=10086)   # where SocketClientHelper() connects
    a = p.parse_args()
    DATA = os.path.abspath(a.data)
    os.makedirs(os.path.join(DATA, "oss"), exist_ok=True)
    state = os.path.join(DATA, "state.json")
    STATE = json.load(open(state, encoding="utf-8")) if os.path.exists(state) else {}
    for k, v in (("accounts", {}), ("sessions", {}), ("codes", {}), ("disk", {}), ("projects", {}), ("games", {}),
                 ("downloads", {}), ("next_uid", 10000), ("next_gindex", 0)):
        STATE.setdefault(k, v)
    CATALOGUE = load_catalogue()
    server = http.server.ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    socketserver.ThreadingTCPServer.allow_reuse_address = socketserver.ThreadingTCPServer.daemon_threads = True
    tracking = socketserver.ThreadingTCPServer(("127.0.0.1", a.tracking_port), Tracking)
    threading.Thread(target=tracking.serve_forever, daemon=True).start()
    print("web stand-in on http://127.0.0.1:%d/ (data: %s)" % (a.port, DATA), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
