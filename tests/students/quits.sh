# A student that complains on its error stream and exits, while a job it started still writes 3000 lines.
echo "oops" >&2
(sleep 0.2; seq 3000) &
