#!/bin/bash
# Starts the Active Directory stand-in: a private OpenLDAP server (Debian's slapd) on
# ldap://127.0.0.1:3890 holding the domain er.test (DC=er,DC=test) with the schema the code uses
# (ad.schema), Active Directory's root DSE naming contexts (rootdse.ldif) and the base directory
# (base.ldif). Its configuration, database, pid and log live in /var/lib/er-directory; each start
# begins from the base directory. Does nothing when the directory already answers.
# Needs the Debian packages slapd and ldap-utils (it installs nothing).
# The port and domain must match bin/C2Common.dll.config (DirectoryServer) and
# bin/C2.Interop.dll.config (DnsDomain), through which the code finds it.
set -e
cd "$(dirname "$0")"
HERE=$PWD
PORT=3890
SUFFIX="DC=er,DC=test"
URL="ldap://127.0.0.1:$PORT"
STATE=/var/lib/er-directory
HOST=$(hostname -s)

running() {
    ldapsearch -x -LLL -H "$URL" -b "" -s base defaultNamingContext 2>/dev/null | grep -qi "^defaultNamingContext: $SUFFIX"
}

for tool in slapd ldapsearch ldapadd; do
    command -v "$tool" >/dev/null || { echo "directory: $tool is missing (apt-get install slapd ldap-utils)" >&2; exit 1; }
done
# One start at a time: a second waits, then finds the directory running.
exec 9>"$STATE.lock"
flock 9
if running; then
    echo "directory: already running on $URL ($SUFFIX)"
    exit 0
fi
if [ -f "$STATE/slapd.pid" ] && kill -0 "$(cat "$STATE/slapd.pid")" 2>/dev/null; then
    kill "$(cat "$STATE/slapd.pid")"
    sleep 1
fi
rm -rf "$STATE"
mkdir -p "$STATE/db"
cat > "$STATE/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $HERE/ad.schema
pidfile $STATE/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
moduleload memberof
moduleload rwm
rootDSE $HERE/rootdse.ldif
# Programs bind as the process account, which the stand-in doesn't know: anonymous binds may write.
allow update_anon
database mdb
suffix "$SUFFIX"
rootdn "CN=Directory Manager,$SUFFIX"
rootpw directory
directory $STATE/db
maxsize 100000000
access to * by * write
# memberOf is kept from the groups' member values, as Active Directory keeps its back-link.
overlay memberof
memberof-group-oc group
memberof-member-ad member
memberof-memberof-ad memberOf
memberof-refint true
# distinguishedName is each entry's own DN, in filters and in results. (Keeping unrequested
# attributes keeps memberof's look-ups whole: dropping them crashes slapd 2.5 on deleting an empty group.)
overlay rwm
rwm-drop-unrequested-attrs no
rwm-map attribute distinguishedName entryDN
CONF
slapd -f "$STATE/slapd.conf" -h "$URL/" -s 0 >>"$STATE/slapd.log" 2>&1 9>&-
for i in $(seq 50); do
    running && break
    sleep 0.2
done
running || { echo "directory: slapd did not start (see $STATE/slapd.log)" >&2; exit 1; }
sed "s/@HOST@/$HOST/g" base.ldif | ldapadd -x -H "$URL" -D "CN=Directory Manager,$SUFFIX" -w directory >/dev/null
echo "directory: running on $URL ($SUFFIX), pid $(cat "$STATE/slapd.pid")"
