#!/usr/bin/env bash
# Tests of the page over HTTP, against the site and database that ./run.sh test starts.
url=http://127.0.0.1:8080/SysatroSessionLock.aspx
npm install -s --no-save --prefix tests playwright-core@1.64.1
sql() { psql -qtA -h 127.0.0.1 -p 5433 -U postgres -c "$1"; }
has() { tr -s ' \r\n\t' ' ' <<<"$page" | grep -qF -- "$1"; }
kills() { grep -o 'value="Kill"' <<<"$page" | wc -l; }
# Posts the page back with the state it rendered and the fields given as name=value
post() {
    local args=() field
    for field in __VIEWSTATE __VIEWSTATEGENERATOR __EVENTVALIDATION; do
        args+=(--data-urlencode "$field=$(sed -n "s/.*id=\"$field\" value=\"\([^\"]*\)\".*/\1/p" <<<"$page")")
    done
    for field; do args+=(--data-urlencode "$field"); done
    page=$(curl -s "${args[@]}" $url)
}

sql "INSERT INTO SESSION_LOCK VALUES
    (1, '2026-12-01 10:20', 101, 11, 'WS-A', 'osa', 'ua', 'da', 'dm1', 'pt1', 'D1', 1001, 'S1', 'web1'),
    (1, NULL, 102, 12, 'WS-B', 'osb', 'ub', 'db', 'dm2', 'pt2', 'D2', 1002, 'S2', 'web2'),
    (2, '2026-12-02 08:00', 103, 13, 'WS-C', 'osc', 'uc', 'dc', 'dm3', 'pt3', 'D3', 1003, 'S3', 'web3')"
for i in $(seq 90); do curl -sf -o /dev/null $url && break; sleep 2; done

list_of_a_type() {
    page=$(curl -s $url)
    [ "$(kills)" = 2 ] && has '<tr> <td> 01/12/2026 </td> <td> 101 </td>' && has '<tr> <td> </td> <td> 102 </td>' && ! has WS-C
}
change_of_type() {
    page=$(curl -s $url)
    post SessionSelect=2 GetLockBtn=
    [ "$(kills)" = 1 ] && has '<td> 02/12/2026 </td> <td> 103 </td>'
}
# Opens a database session for a lock to hold: its pid in $sid, its psql in $holder
hold_session() {
    psql -h 127.0.0.1 -p 5433 -U postgres -c 'SELECT pg_sleep(30)' >/dev/null 2>&1 &
    holder=$! sid=
    until [ -n "$sid" ]; do sid=$(sql "SELECT pid FROM pg_stat_activity WHERE query = 'SELECT pg_sleep(30)'"); done
}
ended() { ! wait $holder && [ "$(sql "SELECT COUNT(*) FROM SESSION_LOCK WHERE OPN_ORASID = $sid")" = 0 ]; }

kill_of_a_lock() {
    hold_session
    sql "INSERT INTO SESSION_LOCK VALUES (1, NULL, $sid, 14, 'WS-D', 'osd', 'ud', 'dd', 'dm4', 'pt4', 'D4', 1004, 'S4', 'web4')"
    page=$(curl -s $url)
    post KillBtn= orasidHidden=$sid oraSerialHidden=14 vscslnohidden=1004 docodeHidden=D4 tscrnHidden=S4 tscwebsessionid=web4
    ended && [ "$(kills)" = 2 ] && ! has WS-D
}
script_in_browser() {
    hold_session
    sql "INSERT INTO SESSION_LOCK VALUES (2, '2026-12-03 09:00', $sid, 15, 'WS-E', 'ose', 'ue', 'de', 'dm5', 'pt5', 'D5', 1005, 'S5', 'web5')"
    node tests/browser.js $url && ended
}

passed=0 failed=0
for test in list_of_a_type change_of_type kill_of_a_lock script_in_browser; do
    if $test; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $test"; fi
done
echo "$passed passed, $failed failed"
[ $failed = 0 ]
