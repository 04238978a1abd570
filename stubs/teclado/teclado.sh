#!/usr/bin/env bash
# Stand-in for the G2 satisfaction keypad (serial device), run by socat on the far end of the pty pair that stands
# for its COM port: answers the PDV's presence test "S" with "seat"; a key the customer presses is a digit written
# to the FIFO $1 (e.g. `echo 9 > /tmp/pdv-teclado.in`), sent on to the PDV.
fifo="${1:?fifo}"
[ -p "$fifo" ] || mkfifo "$fifo"
exec 3<>"$fifo"
while IFS= read -r -n1 k <&3; do [[ $k == [1-9] ]] && printf %s "$k"; done &
trap 'kill $! 2>/dev/null' EXIT; trap exit TERM HUP
while IFS= read -r -n1 c; do [ "$c" = S ] && printf seat; done
